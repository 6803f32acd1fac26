/*
 * Settings panel that loads the player's sound and music volumes into the sliders and audio on
 * start, and wires each link button to open an external page. The two value-change handlers write
 * the slider value both to the audio output and back onto the shared PlayerState.
 */
using UnityEngine;
using UnityEngine.UI;
using GeneralScripts.Model;

namespace GeneralScripts
{
    public class Settings : MonoBehaviour
    {
        /// <summary>
        /// Taken from GameControlScript in Start; the value handlers use it, so they need Start to
        /// have run first.
        /// </summary>
        PlayerState player;

        public Button facebook;
        public Button instagram;
        public Button youtube;
        public Button idleWorldAtom;
        public Button idleWorld;
        public Button idleCastle;

        public Slider music;
        public Slider sounds;

        public AudioSource bgMusic;

        void Start()
        {
            // Fetched before the sliders are set, so any slider callback fired by these
            // assignments already finds player set.
            player = GameControlScript.Instance.Player;
            music.value = player.musicVolume;
            sounds.value = player.soundVolume;

            facebook.onClick.AddListener(OpenFacebook);
            instagram.onClick.AddListener(OpenInstagram);
            youtube.onClick.AddListener(OpenYoutube);

            idleWorldAtom.onClick.AddListener(OpenIdleWorldAtom);
            idleWorld.onClick.AddListener(OpenIdleWorld);
            idleCastle.onClick.AddListener(OpenIdleCastle);

            // AudioListener.volume scales every sound in the scene, music included, while
            // bgMusic.volume scales only the music source.
            AudioListener.volume = player.soundVolume;
            bgMusic.volume = player.musicVolume;
        }

        public void OnSoundValueChange(float value)
        {
            AudioListener.volume = value;
            player.soundVolume = value;
            Debug.Log(value);
        }

        public void OnMusicValueChange(float value)
        {
            bgMusic.volume = value;
            player.musicVolume = value;
            Debug.Log(value);
        }

        /// <summary>
        /// Each Open handler passes a fixed address to Application.OpenURL, which hands it to the
        /// system browser or store app.
        /// </summary>
        private void OpenFacebook()
        {
            Application.OpenURL("https://www.facebook.com/ExampleStudioGames/");
        }

        private void OpenInstagram()
        {
            Application.OpenURL("https://www.instagram.com/examplestudio_games/");
        }

        private void OpenYoutube()
        {
            Application.OpenURL("https://www.youtube.com/channel/UCexamplestudio0000000000");
        }

        private void OpenIdleWorldAtom()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.idleuniverseatom");
        }

        private void OpenIdleWorld()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.idleuniverse");
        }

        private void OpenIdleCastle()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.idlecastle");
        }
    }
}
