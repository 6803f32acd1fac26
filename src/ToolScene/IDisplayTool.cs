using GeneralScripts.Model;

namespace ToolScene
{
    /// <summary>
    /// One state of a tool hub that shows the given tool.
    /// </summary>
    public interface IDisplayTool
    {
        void DisplayTool(Tool tool);
    }
}
