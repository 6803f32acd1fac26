/*
 * Animates a countdown clock. After StartClock receives a duration, each frame adds the elapsed
 * time, drains a circular fill and turns the arrow one full turn over that duration. At 80% of the
 * duration it triggers a shake and ticking, and at 95% a hard shake, an extra frame and the alarm.
 * StartClock must run first, because Update depends on the animator and starting arrow angle it
 * caches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TapSceneScripts
{
    public class ClockController : MonoBehaviour
    {
        public AudioSource tickingSound;
        public AudioSource alarmSound;
        public GameObject clockCircle;
        public GameObject clockArrow;
        public GameObject clockTransform;
        public GameObject clockFrameAdd;
        public bool playing;
        /// <summary>
        /// Elapsed seconds of the countdown; StartClock does not reset this value.
        /// </summary>
        public float lifeTime;

        private float clockArrowRotation;
        private float clickerLifeTime;
        private bool animationRunning;
        private bool hardShakeRunning;
        private Animator animator;

        public void StartClock(float ClickerLifeTime)
        {
            clickerLifeTime = ClickerLifeTime;
            clockArrowRotation = clockArrow.transform.rotation.eulerAngles.z;
            playing = true;
            animator = clockTransform.GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update()
        {
            if (playing)
            {
                lifeTime += Time.deltaTime;
                // The fill runs from 1 to 0 and stays at 0 once time runs out: with a 10 s
                // duration, 4 s elapsed gives 0.6.
                clockCircle.GetComponent<Image>().fillAmount = Math.Max(0, 1 - (lifeTime / clickerLifeTime));
                // This is the per-frame share of 360 degrees, so the arrow completes one turn over
                // the duration; subtracting turns it clockwise.
                float rotationSpeed = 360 * (Time.deltaTime / clickerLifeTime);
                clockArrowRotation -= rotationSpeed;
                clockArrow.transform.rotation = Quaternion.Euler(0, 0, clockArrowRotation);
                // Each flag makes its stage fire only once: with 10 s, the shake starts at 8 s and
                // the hard shake at 9.5 s.
                if (lifeTime >= 0.8f * clickerLifeTime && !animationRunning)
                {
                    StartShake("shake");
                    if (tickingSound != null) tickingSound.Play();
                }
                if (lifeTime >= 0.95f * clickerLifeTime && !hardShakeRunning)
                {
                    StartShake("hardShake");
                    clockFrameAdd.SetActive(true);
                    // Ticking stops only when an alarm sound exists to replace it.
                    if (alarmSound != null)
                    {
                        if (tickingSound != null) tickingSound.Stop();
                        alarmSound.Play();
                    }
                }
            }
        }

        /// <summary>
        /// Starts shake animation
        /// </summary>
        /// <param name="state">animation rate</param>
        private void StartShake(string state)
        {
            // Any state other than "shake" triggers the hard shake.
            if (state == "shake")
            {
                animationRunning = true;
                animator.SetTrigger("shake");
            }
            else
            {
                hardShakeRunning = true;
                animator.SetTrigger("hardShake");
            }
        }
    }
}
