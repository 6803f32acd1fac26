/*
 * Draws a segmented health bar from the player's Life relative to MaxLife. RefreshHealth caches
 * the player and the tap generator and sizes the segment list. If a timer text is assigned, it
 * starts two loops: one redraws the bar every second, the other shows the time left until life
 * reaches the next segment boundary. Without a timer, the bar is drawn once. HandleHealthChange
 * applies healing or damage clamped to the range from 0 to MaxLife, stops tap generation below
 * zero, shakes the camera on damage, stores the result and redraws. Low-health visuals show at 20%
 * or less, and the timer shows at 50% or less.
 */
using System.Collections;
using System.Collections.Generic;
using GeneralScripts.Logic;
using GeneralScripts.Model;
using TapSceneScripts;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralScripts
{
    public class HealthScript : MonoBehaviour
    {
        public List<GameObject> healthObjectList;
        public GameObject lackOfLifeEffect;
        public GameObject healthBarFrame;
        public Text healthTimer;
        private float currentHealth;

        private float minutes, seconds, healthProgress;
        private float regenTime;

        private List<float> lifeList;
        private GameObject tapController;
        private TapItemsGenerator tapGenerator;
        private PlayerState player;
        private SheltersLogic sheltersLogic;

        private void Start()
        {
            // Computed before RefreshHealth, so the timer visibility check there already has a
            // value.
            healthProgress = GameControlScript.Instance.Player.Life / GameControlScript.Instance.Player.MaxLife;

            RefreshHealth();
        }

        public void RefreshHealth()
        {
            player = GameControlScript.Instance.Player;
            tapController = GameObject.FindGameObjectWithTag("tapController");
            sheltersLogic = new SheltersLogic();

            lifeList = new List<float>();

            // Holds the lower life bound of each segment: with 5 segments and MaxLife 100 it is 0,
            // 20, 40, 60, 80. Only its count is read later.
            for (var i = 0; i < healthObjectList.Count; i++)
                lifeList.Add(i * (player.MaxLife / healthObjectList.Count));

            if (tapController != null)
                tapGenerator = tapController.GetComponent<TapItemsGenerator>();

            if (healthTimer != null)
            {
                // Stops earlier loops first, so repeated refreshes do not stack duplicate
                // coroutines.
                StopAllCoroutines();
                StartCoroutine(TimeChange());
                StartCoroutine(Timer());
            }
            else
            {
                // With no timer, nothing redraws periodically; later updates arrive through
                // HandleHealthChange.
                DisplayHealth();
            }

            if (healthTimer != null)
                healthTimer.gameObject.SetActive(healthProgress <= 0.5);
        }

        public void DisplayHealth()
        {
            healthProgress = GameControlScript.Instance.Player.Life / player.MaxLife;

            // With 5 segments and progress 0.5, the floor of 2.5 gives 2 visible segments.
            var lifeSegments = Mathf.FloorToInt(healthObjectList.Count * healthProgress);

            for (var i = 0; i < healthObjectList.Count; i++)
                healthObjectList[i].SetActive(i < lifeSegments);

            if (lackOfLifeEffect != null)
            {
                // At 20% or less, both the frame and the effect are shown; healthBarFrame must be
                // assigned whenever lackOfLifeEffect is.
                var lackOfLife = healthProgress <= 0.2f;

                healthBarFrame.SetActive(lackOfLife);
                lackOfLifeEffect.SetActive(lackOfLife);
            }

            if (healthTimer != null)
                healthTimer.gameObject.SetActive(healthProgress <= 0.5);
        }

        public void DisplayTimer()
        {
            minutes = GetLeftMinutes(regenTime);
            seconds = GetLeftSeconds(regenTime);
            healthTimer.gameObject.SetActive(healthProgress <= 0.5);

            // Seconds are padded to two digits, so 65 seconds shows as 1:05.
            healthTimer.text = string.Empty + minutes + ":" + seconds.ToString("00");
        }

        public void HandleHealthChange(float lifePortion, bool healing)
        {
            // Starts from the stored player life, not from the cached field, so changes made
            // elsewhere are kept.
            currentHealth = GameControlScript.Instance.Player.Life;

            if (healing)
            {
                currentHealth += lifePortion;

                if (currentHealth > player.MaxLife)
                    currentHealth = player.MaxLife;
            }
            else
            {
                currentHealth -= lifePortion;

                // Only a result below zero stops the generator; landing exactly on zero clamps
                // nothing and stops nothing.
                if (currentHealth < 0)
                {
                    currentHealth = 0;

                    if (tapController != null)
                        tapGenerator.StopTapGenerator();
                }

                var mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

                // The cast to object makes this a plain reference check, skipping
                // UnityEngine.Object's overloaded equality.
                if ((object) mainCamera != null)
                {
                    var shakeScript = mainCamera.GetComponent<ShakeCamera>();

                    if ((object) shakeScript != null)
                        shakeScript.StartShake();
                }
            }

            GameControlScript.Instance.Player.Life = currentHealth;

            DisplayHealth();
        }

        private IEnumerator TimeChange()
        {
            while (true)
            {
                DisplayHealth();

                yield return new WaitForSeconds(1);
            }
        }

        private IEnumerator Timer()
        {
            // Counts down while progress is at or below 0.5 and waits while it is above that.
            while (true)
            {
                while (healthProgress > 0.5f)
                    yield return new WaitForSeconds(1);

                var lifeSegments = Mathf.FloorToInt(healthObjectList.Count * healthProgress);
                var lifePortion = player.MaxLife / lifeList.Count;

                float nextLife;

                // With a portion of 20 and Life 45, the remainder is 5, so the target is 20*2+20 =
                // 60; Life 40 targets 40 itself.
                if (player.Life % lifePortion != 0)
                    nextLife = lifePortion * (int) (player.Life / lifePortion) + lifePortion;
                else
                    nextLife = lifePortion * (int) (player.Life / lifePortion);

                // Target 60, Life 45 and a regeneration of 2 give the floor of 7.5, plus 1, so 8
                // seconds; an exact boundary gives 1.
                regenTime = Mathf.FloorToInt((nextLife - player.Life) /
                                             sheltersLogic.HealthRegenBonus) + 1;

                DisplayTimer();

                yield return new WaitForSeconds(1);
            }
        }

        private int GetLeftMinutes(float leftTime)
        {
            // 125 seconds gives 2 minutes.
            return (int) Mathf.Floor(leftTime / 60);
        }

        private int GetLeftSeconds(float leftTime)
        {
            // 125 seconds leaves 5 seconds.
            return (int) Mathf.Floor(leftTime % 60);
        }
    }
}
