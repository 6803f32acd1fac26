/*
 * Serializable copy of the three upgrade levels in PlayerPassives.
 */
using System;

namespace GeneralScripts.Model.Save
{
    [Serializable]
    public class PlayerPassivesSaveData
    {
        public int ContainerLevel;
        public int ShelterLevel;
        public int ClothLevel;
    }
}
