namespace Assets.Scripts.GeneralScripts.Model
{
    /// <summary>
    /// Kind of a tool; its lowercase name is the tool's Name.
    /// </summary>
    public enum ToolType
    {
        Coffee,
        Board,
        Spray,
        Bottle,
        Can,
        Trash
    }
}
