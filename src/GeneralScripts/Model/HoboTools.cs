namespace GeneralScripts.Model
{
    /// <summary>
    /// Effect of a tool in the tap round.
    /// </summary>
    public enum HoboTools
    {
        Slow,
        Board,
        Clean
    }
}
