/*
 * HoboModel holds the player's character look: the name, a version number for each customizable
 * part, and the chosen clothes.
 */
namespace GeneralScripts.Model
{
    public class HoboModel
    {
        public string name;
        public int hairColourVersion;
        public int pantiesColourVersion;
        public int socksColourVersion;
        public int landscapeVersion;
        public int tatooVersion;
        public string selectedClothes;
    }
}
