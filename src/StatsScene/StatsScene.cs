/*
 * Builds a stats screen showing life, level, tap time, drop level and regeneration, plus a grid of
 * outfit slots. StatsSceneController fills the texts once, refreshes the life percentage every
 * second through a coroutine, and rebuilds all slots in PrepareSlots. A SlotSetup is clickable
 * only when its cloth is acquired and the player level meets its requirement. Clicking stores the
 * cloth as the selected outfit, clears the new-outfit flag and asks the controller to rebuild,
 * which redraws the frames and preview.
 */
using GeneralScripts;
using GeneralScripts.Logic;
using GeneralScripts.Model;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace StatsScene
{
    public class SlotSetup : MonoBehaviour
    {
        /// <summary>
        /// StatsSceneController sets thisCloth, isSelected and isNew before it calls PrepareSlot.
        /// </summary>
        public Clothes thisCloth;
        public bool isSelected;
        public bool isNew;
        public GameObject frame;
        public GameObject clothImage;
        public GameObject mark;

        private Button thisButton;
        private StatsSceneController sceneScript;
        private GameObject sceneController;

        /// <summary>
        /// Sets up slot display basing on cloth availability
        /// </summary>
        public void PrepareSlot()
        {
            // PrepareSlot reads isSelected and isNew only once, here, so later changes need a
            // rebuild to show.
            thisButton = GetComponent<Button>();
            sceneController = GameObject.FindGameObjectWithTag("sceneController");
            sceneScript = sceneController.GetComponent<StatsSceneController>();
            int playerLevel = GameControlScript.Instance.Player.Level;
            // Locked slots get no click listener and only the locked sprite; their frame and mark
            // keep the prefab's state.
            if (playerLevel >= thisCloth.RequiredHoboLevel && thisCloth.Acquired)
            {
                thisButton.onClick.AddListener(SelectCloth);
                Image image = clothImage.GetComponent<Image>();
                image.sprite = Resources.Load<Sprite>(string.Format("GeneralSprites/Passives/{0}_folded", thisCloth.Name));
                frame.SetActive(isSelected);
                mark.SetActive(isNew);
            } else
            {
                Image image = clothImage.GetComponent<Image>();
                image.sprite = Resources.Load<Sprite>("GeneralSprites/Passives/locked");
            }
        }

        /// <summary>
        /// Selects slot cloth as player outfit
        /// </summary>
        private void SelectCloth()
        {
            // Clearing outfitUnlocked removes the new mark from every slot in the rebuild that
            // follows.
            GameControlScript.Instance.Player.selectedClothes = thisCloth;
            isNew = false;
            HoboDialogController.outfitUnlocked = false;
            sceneScript.PrepareSlots();
        }
    }

    public class StatsSceneController : MonoBehaviour
    {
        public Text lifeValue;
        public Text levelValue;
        public Text timeValue;
        public Text dropValue;
        public Text regValue;
        public GameObject content;
        public GameObject clothSlot;
        public Image preview;
        public Clothes selectedCloth;

        private PlayerState player;
        private List<GameObject> currentSlotList;

        // Use this for initialization
        void Start()
        {
            currentSlotList = new List<GameObject>();
            player = GameControlScript.Instance.Player;
            // The custom format "0.0 %" multiplies by 100, so a rate of 0.75 reads 75.0 %.
            float lifeRate = player.Life / player.MaxLife;
            SheltersLogic sheltersLogic = new SheltersLogic();
            ContainersLogic containersLogic = new ContainersLogic();
            ClothesLogic clothesLogic = new ClothesLogic();
            lifeValue.text = string.Format("{0:0.0 %}", lifeRate);
            levelValue.text = string.Format("{0}", player.Level);
            timeValue.text = string.Format("{0} s", clothesLogic.GetTapTime(player));
            dropValue.text = string.Format("{0}", containersLogic.DropLevel);
            regValue.text = string.Format("{0}/s", sheltersLogic.BonusDisplay);
            PrepareSlots();
            DisplayHealthValue();
        }

        /// <summary>
        /// Starts health value refreshing
        /// </summary>
        public void DisplayHealthValue()
        {
            StartCoroutine(RefreshHealthStat());
        }

        /// <summary>
        /// Creates cloth slots and marks selected and newly unlocked ones
        /// </summary>
        public void PrepareSlots()
        {
            selectedCloth = player.selectedClothes;
            if (selectedCloth == null)
            {
                // Without a stored selection, the first cloth counts as selected for both the
                // frame and the preview.
                selectedCloth = player.Clothes[0];
            }
            // Only the last acquired cloth in list order can carry the new mark, and only while
            // outfitUnlocked is set.
            Clothes lastAcquired = player.Clothes.LastOrDefault(c => c.Acquired);
            // Old slots are destroyed before new ones are made; Unity carries out Destroy at the
            // end of the frame.
            ClearContent();
            ChangePreview();
            List<Clothes> clothes = player.Clothes;
            // The loop stops one short, so the final entry of player.Clothes never gets a slot.
            for (int i = 0; i < clothes.Count - 1; i++)
            {
                GameObject newSlot = Instantiate(clothSlot, content.transform);
                currentSlotList.Add(newSlot);
                SlotSetup slotSetup = newSlot.GetComponent<SlotSetup>();
                slotSetup.thisCloth = clothes[i];
                if (clothes[i] == lastAcquired && HoboDialogController.outfitUnlocked)
                {
                    slotSetup.isNew = true;
                }
                if (clothes[i] == selectedCloth)
                {
                    slotSetup.isSelected = true;
                }
                slotSetup.PrepareSlot();
            }
        }

        /// <summary>
        /// Displays selected cloth preview
        /// </summary>
        private void ChangePreview()
        {
            // Preview sprites use the plain cloth name, unlike the _folded sprites in the slots.
            if (selectedCloth != null)
            {
                preview.sprite = Resources.Load<Sprite>(string.Format("GeneralSprites/Passives/{0}", selectedCloth.Name));
            } else
            {
                preview.sprite = Resources.Load<Sprite>(string.Format("GeneralSprites/Passives/{0}", player.Clothes[0].Name));
            }
        }

        /// <summary>
        /// Destroys created cloth slots
        /// </summary>
        private void ClearContent()
        {
            if (currentSlotList.Count != 0)
            {
                foreach (GameObject slot in currentSlotList)
                {
                    Destroy(slot);
                }
            }
        }

        /// <summary>
        /// Refreshes player health value display
        /// </summary>
        IEnumerator RefreshHealthStat()
        {
            // The player is fetched again on every tick, and a tick with no player leaves the text
            // unchanged.
            while (true)
            {
                PlayerState player = GameControlScript.Instance.Player;
                if (player != null)
                {
                    float lifeRate = player.Life / player.MaxLife;
                    lifeValue.text = string.Format("{0:0.0 %}", lifeRate);
                }
                yield return new WaitForSeconds(1f);
            }
        }
    }
}
