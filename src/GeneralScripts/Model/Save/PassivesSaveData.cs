/*
 * Serializable per-item record: a name plus the upgraded and on-scene flags.
 */
using System;

namespace GeneralScripts.Model.Save
{
    [Serializable]
    public class PassivesSaveData
    {
        public string Name;
        public bool upgraded;
        public bool unlockOnScene;
    }
}
