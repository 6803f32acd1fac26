namespace ToolScene.Logic
{
    /// <summary>
    /// Lifetime of a tool in the tap round: the base time plus the increase per level.
    /// </summary>
    public interface IToolLogic
    {
        float BaseLifeTime { get; }
        float LifeIncrease { get; }
    }
}
