// Stand-in for Unity's UnityEngine.Animations namespace, which the scripts import and use nothing
// of; a namespace is seen from another assembly only through a type in it.
namespace UnityEngine.Animations
{
    internal static class NamespaceMarker { }
}
