/*
 * ToolGroup wraps a list of tools; PlayerState keeps a list of these groups.
 */
using System.Collections.Generic;

namespace GeneralScripts.Model
{
    public class ToolGroup
    {
        public ToolGroup()
        {
        }

        public List<Tool> Tools { get; set; }
    }
}
