/*
 * InitialValues holds default settings and starting stats; life 95 equals PlayerState.MaxLife at
 * level 0.
 */
namespace GeneralScripts.Model
{
    public class InitialValues
    {
        public float life = 95f;
        public float soundsVolume = 0.5f;
        public float musicVolume = 0.5f;
        public bool FirstGame { get; set; } = true;

        public int playerMoney = 15;
        public int playerExperience = 1;

    }
}
