namespace GeneralScripts.Logic
{
    /// <summary>
    /// One passive track (clothes, shelters or containers) as the passives panel shows and upgrades
    /// it.
    /// </summary>
    public interface IPassiveLogic
    {
        int Level { get; }
        ItemStats Current { get; }
        ItemStats Next { get; }
        float Progress { get; }
        string BonusDisplay { get; }
        string BonusIncreaseDisplay { get; }

        int GetUpgradeCost(int level);
        bool UpgradeItem();
    }
}
