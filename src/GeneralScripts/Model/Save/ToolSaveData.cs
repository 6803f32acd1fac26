/*
 * Serializable record of one tool: name, level, selection and regeneration time.
 */
using System;

namespace GeneralScripts.Model.Save
{
    [Serializable]
    public class ToolSaveData
    {
        public string toolName;
        public int level;
        public bool selected;
        public float regenerationTime;
    }
}
