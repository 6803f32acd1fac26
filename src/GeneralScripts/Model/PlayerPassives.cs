/*
 * PlayerPassives keeps three upgrade levels; PlayerState.ClickerLifetime reads ClothLevel to
 * extend the clicker time.
 */
namespace GeneralScripts.Model
{
    public class PlayerPassives
    {
        public PlayerPassives()
        {
        }

        public int ContainerLevel { get; set; }
        public int ShelterLevel { get; set; }
        public int ClothLevel { get; set; }
    }
}
