using GeneralScripts.Model;

namespace GeneralScripts.Common
{
    /// <summary>
    /// Holds the current player for the scripts of every scene.
    /// </summary>
    public interface IGameManager
    {
        PlayerState Player { get; }
    }
}
