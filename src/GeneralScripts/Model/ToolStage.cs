namespace GeneralScripts.Model
{
    /// <summary>
    /// Stage of a tool; the spray cleans with a spray, a rake or a vacuum by stage.
    /// </summary>
    public enum ToolStage
    {
        Brown,
        Silver,
        Gold
    }
}
