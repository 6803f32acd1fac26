using System.Collections.Generic;
using UnityEngine;
using GeneralScripts;
using GeneralScripts.Model;

namespace TapSceneScripts
{
    /// <summary>
    /// Rates a finished tap round with stars and shows the player's level progress.
    /// </summary>
    public class CountAchivements : MonoBehaviour
    {
        public AudioSource resultBlink;
        /// <summary>
        /// A float, so the ratio to possibleCatches below is real division.
        /// </summary>
        public float catchCount;
        
        public List<GameObject> achivementsBar;
        public GameObject starsSlot;
        public bool lost;

        private float possibleCatches;

        /// <summary>
        /// Displays stars and level progress
        /// </summary>
        public void DisplayAchivements()
        {
            CountStars();
            CalculateLevelProgression();

            // Plays results blink sound
            resultBlink.Play();
        }

        /// <summary>
        /// Adds catch oppurtunity
        /// </summary>
        public void AddPossibleCatch()
        {
            possibleCatches++;
        }

        /// <summary>
        /// Counts display gained stars
        /// </summary>
        private void CountStars()
        {
            //Counts player life
            float lifeLeft = GameControlScript.Instance.Player.Life;

            // Counts stars rates
            float starRate = catchCount / possibleCatches;
            int stars = 0;
            // A rate of 0.01 or less earns no stars.
            if (starRate > .01f && starRate < .60f)
            {
                stars = 1;
            }
            else if (starRate >= .6f && starRate < .9f)
            {
                stars = 2;
            }
            else if (starRate >= 0.9f && lost)
            {
                stars = 2;
            }
            else if (starRate >= .9f && lifeLeft != 0f)
            {
                stars = 3;
            }
            Debug.Log("Stars : " + stars);
            // Sets animator's sets stars display
            Animator animator = starsSlot.GetComponent<Animator>();
            animator.SetInteger("Stars", stars);
        }

        /// <summary>
        /// Calculates and displays player level progression
        /// </summary>
        private void CalculateLevelProgression()
        {
            PlayerState player = GameControlScript.Instance.Player;
            // Get values representing current experience progression
            float playerExperience = player.Experience;
            float experienceAtLevelStart = player.ExperienceForCurrentLevel;
            float experienceRequiredAtNextLevel = player.RequiredExperience;

            // Count experiece progress rate
            float levelProgressionRate = (playerExperience - experienceAtLevelStart) / (experienceRequiredAtNextLevel - experienceAtLevelStart);

            // Rounds up the value to pick correct badge index 
            int levelIndex = Mathf.FloorToInt(achivementsBar.Count * levelProgressionRate);

            // Resets bar state
            foreach (GameObject achivement in achivementsBar)
            {
                achivement.SetActive(false);
            }

            // Sets bar to current experience progression
            for (int i = 0; i < levelIndex && i < achivementsBar.Count; i++)
            {
                achivementsBar[i].SetActive(true);
            }
        }
    }
}
