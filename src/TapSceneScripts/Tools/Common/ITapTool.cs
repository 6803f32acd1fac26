namespace TapSceneScripts.Tools.Common
{
    /// <summary>
    /// A tool that can be used in the tap round.
    /// </summary>
    public interface ITapTool
    {
        void Use();
    }
}
