/*
 * Runs the level-up panel shown after a tap run. Start stops the clock and alarm sounds, plays the
 * laugh, and shows the new level. It then looks for an item or tool that unlocks at exactly this
 * level. It shows either the unlocked item's icon, an end-game text when no higher-level items
 * remain, or a motivation text. It also sets static unlock flags on HoboDialogController. The exit
 * button hides this panel, reopens the result canvas and lists achievements through
 * CountAchivements.
 */
using GeneralScripts;
using GeneralScripts.Model;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TapSceneScripts
{
    public class TapLevelScript : MonoBehaviour
    {
        public AudioSource alarmSound;
        public AudioSource tickingsound;
        public AudioSource laugh;
        public GameObject tapSceneControler;
        private ClockController clockController;

        public Text levelText;
        public Button exitButton;
        public Canvas resultCanvas;

        public Image newItemIcon;
        public GameObject newItem;

        public GameObject tapController;

        public GameObject motivationText;
        public GameObject endGameText;

        // Start is called before the first frame update
        void Start()
        {
            // Clears the ClockController's playing flag so the tap clock stops counting while this
            // panel is shown.
            clockController = tapSceneControler.GetComponent<ClockController>();
            clockController.playing = false;
            // Either source alone can be assigned and playing; each one that is set is stopped.
            if ((alarmSound != null && alarmSound.isPlaying) || (tickingsound != null && tickingsound.isPlaying))
            {
                if (alarmSound != null) alarmSound.Stop();
                if (tickingsound != null) tickingsound.Stop();
            }
            laugh.Play();
            exitButton.onClick.AddListener(Return);
            levelText.text = $"lvl {GameControlScript.Instance.Player.Level}";

            // All three lookups run before branching; futureItems only matters when nothing
            // unlocks at this exact level, choosing between the end-game and motivation texts.
            ItemStats unlockedItem = UnlockedItem();
            Tool unlockedTool = UnlockedTool();
            bool futureItems = CheckForFutureItems();
            if (unlockedItem != null)
            {
                newItem.gameObject.SetActive(true);          
                // Static flag, so its value survives the scene change to whatever reads it later.
                HoboDialogController.passiveUnlocked = true;
                // The sprite path is the item name plus "_folded" under Resources; if no sprite
                // exists at that path, Resources.Load returns null and the icon shows no sprite.
                newItemIcon.sprite =
                    Resources.Load<Sprite>($"GeneralSprites/Passives/{unlockedItem.Name}_folded");
            }
            else if(!futureItems)
            {
                // Nothing unlocks now and no item requires a higher level, so the player has
                // reached the last item.
                endGameText.SetActive(true);
            }
            else
            {
                motivationText.SetActive(true);
            }

            if(unlockedTool != null)
            {
                HoboDialogController.toolUnlocked = true;
            }      
        }

        private void Return()
        {
            // Exit hides this panel and reopens the result canvas, then shows the achievement list
            // instead of going back through TapResultScript.CheckNewLevel.
            gameObject.SetActive(false);
            resultCanvas.gameObject.SetActive(true);
            CountAchivements achivement = tapController.GetComponent<CountAchivements>();
            achivement.DisplayAchivements();            
        }

        /// <summary>
        /// Returns an item whose RequiredHoboLevel equals the current level exactly. Clothes are
        /// checked first, then shelters, then containers, and only one item is returned. Example:
        /// at level 4 with a level-4 shelter and level-4 clothes, the clothes are returned.
        /// </summary>
        private ItemStats UnlockedItem()
        {
            int playerLvl = GameControlScript.Instance.Player.Level;

            Shelter shelter = GameControlScript.Instance.Player.Shelters.
                FirstOrDefault(x => x.RequiredHoboLevel == playerLvl);

            Clothes clothes = GameControlScript.Instance.Player.Clothes.
                FirstOrDefault(x => x.RequiredHoboLevel == playerLvl);

            Container container = GameControlScript.Instance.Player.Containers.
                FirstOrDefault(x => x.RequiredHoboLevel == playerLvl);

            if(clothes != null)
            {
                return clothes;
            }
            else if(shelter != null)
            {
                return shelter;
            }
            else if(container != null)
            {
                return container;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True when any shelter, clothes or container requires a level strictly above the current
        /// one; items at or below the current level do not count.
        /// </summary>
        private bool CheckForFutureItems()
        {
            int playerLvl = GameControlScript.Instance.Player.Level;

            Shelter shelter = GameControlScript.Instance.Player.Shelters.
                FirstOrDefault(x => x.RequiredHoboLevel > playerLvl);

            Clothes clothes = GameControlScript.Instance.Player.Clothes.
                FirstOrDefault(x => x.RequiredHoboLevel > playerLvl);

            Container container = GameControlScript.Instance.Player.Containers.
                FirstOrDefault(x => x.RequiredHoboLevel > playerLvl);

            return shelter != null || clothes != null || container != null;
        }

        /// <summary>
        /// Only the first tool group is searched, and the tool must require exactly the current
        /// level; ToolGroups must hold at least one group or the index throws.
        /// </summary>
        private Tool UnlockedTool()
        {
            int playerLvl = GameControlScript.Instance.Player.Level;
            return GameControlScript.Instance.Player.ToolGroups[0].Tools.
                FirstOrDefault(x => x.RequiredLevel == playerLvl);
        }
    }
}
