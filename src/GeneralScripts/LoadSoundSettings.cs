/*
 * Applies the player's saved volumes when the scene starts, then starts the background music.
 */
using GeneralScripts.Model;
using UnityEngine;

namespace GeneralScripts
{
    public class LoadSoundSettings : MonoBehaviour
    {
        public AudioSource bgMusic;

        // Start is called before the first frame update
        private void Start()
        {
            PlayerState player = GameControlScript.Instance.Player;
            
            var soundVolume = player.soundVolume;
            var musicVolume = player.musicVolume;

            // Keeps the music out of the global listener volume so that the sound setting does not
            // also scale it.
            bgMusic.ignoreListenerVolume = true;

            AudioListener.volume = soundVolume;
            bgMusic.volume = musicVolume;
            bgMusic.Play();
		}
    }
}
