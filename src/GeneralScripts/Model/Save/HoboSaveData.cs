/*
 * Serializable form of the character look; besides HoboModel's fields it also stores the selected
 * shelter and container by name.
 */
using System;

namespace GeneralScripts.Model.Save
{
    [Serializable]
    public class HoboSaveData
    {
        public string Name;
        public int HairVersion;
        public int PanteisVersion;
        public int SocksVersion;

        public int TatooVersion;
        public int LandscapeVersion;
        public string SelectedClothes;

        public string SelectedShelter;
        public string SelectedContainer;
    }
}
