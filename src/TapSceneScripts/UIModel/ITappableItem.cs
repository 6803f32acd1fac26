using TapSceneScripts.Logic;

namespace TapSceneScripts.UIModel
{
    /// <summary>
    /// An item that falls in the tap round: when it may drop, how often, and what a tap does.
    /// </summary>
    public interface ITappableItem
    {
        int RequiredHoboLevel { get; }
        int RequiredContainerLevel { get; }
        int MaxContainerLevel { get; }
        int DropChance { get; }
        bool IsPositive { get; }

        void HandleTap(TapItemLogic tapLogic);
    }
}
