/*
 * Keeps one game manager alive across scene loads. On its first Awake it publishes itself as
 * Instance, creates the player state and shelter logic, and loads saved data through the
 * LoadSaveQuit component on the same object. It then starts a loop that runs once per second. Each
 * pass lowers the ad bonus time, hands the player to PlayerLogic, and adds the shelter
 * regeneration to life, capped at MaxLife. Game data is saved when the application pauses or
 * quits.
 */
using System.Collections;
using System.Collections.Generic;
using GeneralScripts.Common;
using GeneralScripts.Logic;
using GeneralScripts.Model;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralScripts
{
    public class GameControlScript : MonoBehaviour, IGameManager
    {
        public PlayerState Player { get; private set; }

        public static IGameManager Instance;

        private static bool gameStarted;
        private LoadSaveQuit loadSaveScript;
        private PlayerLogic playerLogic;
        private SheltersLogic sheltersLogic;

        private void Awake()
        {
            // The flag is static, so a later copy of this object, for example from reloading the
            // scene, skips setup.
            if (!gameStarted)
            {
                DontDestroyOnLoad(this.gameObject);
                gameStarted = true;
                Instance = this;

                StartGame();
            }
        }

        private IEnumerator TimeChange()
        {
            while (gameStarted)
            {
                // Floors at zero, so the bonus time never goes negative.
                Player.AdBonusTime = Mathf.Max(0, Player.AdBonusTime - 1);
                playerLogic.HandleTimeChange(Player);
                var lifeRegenerated = sheltersLogic.HealthRegenBonus + Player.Life;

                // With a regeneration of 2, Life 99 and MaxLife 100, the sum is 101, so life is
                // capped at 100.
                if (lifeRegenerated < Player.MaxLife)
                    Player.Life = lifeRegenerated;
                else
                    Player.Life = Player.MaxLife;

                yield return new WaitForSeconds(1);
            }
        }

        private void OnApplicationPause()
        {
            if (loadSaveScript != null)
                loadSaveScript.SaveGameData();
        }

        private void OnApplicationQuit()
        {
            if (loadSaveScript != null)
                loadSaveScript.SaveGameData();
        }

        private void StartGame()
        {
            playerLogic = new PlayerLogic();
            Player = playerLogic.CreateNewPlayer();

            sheltersLogic = new SheltersLogic();

            // LoadSaveQuit must sit on this same GameObject. The player is created before loading
            // runs.
            loadSaveScript = GetComponent<LoadSaveQuit>();
            loadSaveScript.LoadGameData();

            StartCoroutine(TimeChange());
        }
    }
}
