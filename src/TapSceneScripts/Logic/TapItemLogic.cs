/*
 * Turns taps and long presses into actions on tappable items. Start collects sibling components
 * and the health bar's script, then registers a tap recognizer and a long-press recognizer with
 * the gesture library. Each handler converts the touch to a world point and circle-casts there. A
 * tap calls HandleTap on every ITappableItem it hits and moves the indicator, tinting it red if
 * anything negative was hit. A long press collects items into dragObjects, moves their bodies with
 * the finger, and on release calls HandleTap on them. The handlers only set tapIndicatorPosition,
 * and Update writes it to the transform.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralScripts.Model;
using TapSceneScripts.UIModel;
using UnityEngine;

namespace TapSceneScripts.Logic
{
    public class TapItemLogic : MonoBehaviour
    {
        public GameObject comboBar;
        public GameObject tapIndicator;
        public GameObject tapIndicatorRed;
        public GameObject iceEffect;
        /// <summary>
        /// These getters are public so that the object receiving this script in HandleTap(this) can
        /// reach the score, health, combo, generator and effects scripts.
        /// </summary>
        public ScoreLogic ScoreLogicScript { get; private set; }
        public GeneralScripts.HealthScript HealthScript { get; private set; }
        public ComboBarScript ComboScript { get; private set; }
        public TapItemsGenerator TapItemGeneratorScript { get; private set; }
        public TapEffectsLogic EffectsLogic { get; private set; }
        private Vector2 touchPosWorld;
        private Vector3 tapIndicatorInitialPos;
        private Vector3 tapIndicatorPosition;

        void Start()
        {
            EffectsLogic = GetComponent<TapEffectsLogic>();
            TapItemGeneratorScript = GetComponent<TapItemsGenerator>();
            ScoreLogicScript = GetComponent<ScoreLogic>();
            // The scene needs an object tagged "healthBar"; if there is none, health is null and
            // the next line throws.
            var health = GameObject.FindGameObjectWithTag("healthBar");
            HealthScript = health.GetComponent<GeneralScripts.HealthScript>();
            ComboScript = comboBar.GetComponent<ComboBarScript>();
            // This is the resting spot the indicator returns to after each tap or drag ends.
            tapIndicatorInitialPos = tapIndicator.transform.position;
            tapIndicatorPosition = tapIndicatorInitialPos;


            // ADDING GESTURE LISTENERS
            tapGesture = new DigitalRubyShared.TapGestureRecognizer();
            tapGesture.StateUpdated += TapGesture_StateUpdated;
            DigitalRubyShared.FingersScript.Instance.AddGesture(tapGesture);

            longTapGesture = new DigitalRubyShared.LongPressGestureRecognizer();
            longTapGesture.StateUpdated += LongTapGesture_StateUpdated;
            DigitalRubyShared.FingersScript.Instance.AddGesture(longTapGesture);
        }
        void Update()
        {
            // Applied every frame, so the gesture callbacks only have to update the field.
            tapIndicator.transform.position = tapIndicatorPosition;
        }

        private void TapGesture_StateUpdated(DigitalRubyShared.GestureRecognizer gesture)
        {
            switch (gesture.State)
            {
                // Items react in the Possible state rather than after the tap completes; the Ended
                // case below only sends the indicator home.
                case DigitalRubyShared.GestureRecognizerState.Possible:
                    {
                        // point of tap
                        touchPosWorld = Camera.main.ScreenToWorldPoint(new Vector3(gesture.FocusX, gesture.FocusY));
                        // ray of tap
                        var hitSimple = Physics2D.Raycast(touchPosWorld, Camera.main.transform.forward);
                        // circle around tap
                        var hit = Physics2D.CircleCastAll(touchPosWorld, 0.25f, Camera.main.transform.forward);
                        var isPositive = true;
                        // The 0.25-unit circle can cover several items, and each one with an
                        // ITappableItem gets HandleTap. A single negative item makes the whole tap
                        // negative: a positive and a negative item hit together still give a red
                        // indicator.
                        for (int i = 0; i < hit.Count(); i++)
                        {
                            var component = hit[i].transform.gameObject.GetComponent<ITappableItem>();
                            if (component == null)
                                continue;
                            component.HandleTap(this);
                            if (!component.IsPositive)
                            {
                                isPositive = false;
                            }
                        }

                        // A focus of exactly (0,0) is treated as no real position, so the
                        // indicator goes home instead of to the screen corner.
                        if(gesture.FocusX == 0f && gesture.FocusY == 0f)
                        {
                            tapIndicatorPosition = tapIndicatorInitialPos;
                        }
                        else
                        {
                            // The red indicator is switched off again by the next tap that hits
                            // only positive items.
                            tapIndicatorRed.SetActive(!isPositive);
                            tapIndicatorPosition = touchPosWorld;
                        }
                    }
                    break;
                case DigitalRubyShared.GestureRecognizerState.Ended:
                    {
                        tapIndicatorPosition = tapIndicatorInitialPos;
                    }
                    break;
            }
        }

        #region LongPressToDrag

        /// <summary>
        /// Began collects the objects, Executing moves them, and Ended drops them; other states are
        /// ignored.
        /// </summary>
        private void LongTapGesture_StateUpdated(DigitalRubyShared.GestureRecognizer gesture)
        {
            switch (gesture.State)
            {
                case DigitalRubyShared.GestureRecognizerState.Began:
                    BeginDrag(gesture.FocusX, gesture.FocusY);
                    break;
                case DigitalRubyShared.GestureRecognizerState.Executing:
                    DragTo(gesture.FocusX, gesture.FocusY);
                    break;
                case DigitalRubyShared.GestureRecognizerState.Ended:
                    EndDrag(gesture.VelocityX, gesture.VelocityY);
                    break;
            }
        }

        private void BeginDrag(float screenX, float screenY)
        {
            // point of tap
            touchPosWorld = Camera.main.ScreenToWorldPoint(new Vector3(screenX, screenY));
            // ray of tap
            var hitSimple = Physics2D.Raycast(touchPosWorld, Camera.main.transform.forward);
            // circle around tap
            var hit = Physics2D.CircleCastAll(touchPosWorld, 0.2f, Camera.main.transform.forward);

            Debug.Log("Hit number : " + hit.Length);

            // When nothing is under the finger, the recognizer is reset and the list stays empty,
            // so DragTo and EndDrag return early.
            if (hit.Length == 0 || hit.All(h => h.transform == null))
            {
                longTapGesture.Reset();
                return;
            }
            tapIndicatorPosition = touchPosWorld;
            // set drag objects
            foreach (var h in hit)
            {
                // Dragged items must have a BoxCollider2D and a Rigidbody2D. Making the collider a
                // trigger lets them pass through other colliders, and zeroing the velocities stops
                // physics from fighting MovePosition.
                if (h.transform != null && h.transform.gameObject.GetComponent<ITappableItem>() != null)
                {
                    var dragObj = h.transform.gameObject;
                    dragObj.GetComponent<BoxCollider2D>().isTrigger = true;
                    dragObj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    dragObj.GetComponent<Rigidbody2D>().angularVelocity = 0f;
                    dragObjects.Add(dragObj);
                }
            }
        }

        private void DragTo(float screenX, float screenY)
        {
            if (dragObjects.Count == 0)
            {
                return;
            }
            Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(screenX, screenY, 0.0f));
            // ScreenToWorldPoint with z = 0 yields the camera's depth, so z is forced back onto
            // the 2D plane.
            p.z = 0;
            tapIndicatorPosition = p;

            foreach (GameObject obj in dragObjects)
            {
                // Every dragged body goes to the same point, so items grabbed together stack on
                // the finger.
                obj.GetComponent<Rigidbody2D>().MovePosition(p);
            }
        }

        private void EndDrag(float velocityXScreen, float velocityYScreen)
        {
            tapIndicatorPosition = tapIndicatorInitialPos;

            if (dragObjects.Count == 0)
            {
                return;
            }
            foreach (GameObject obj in dragObjects)
            {
                // The solid collider is restored before HandleTap, so releasing a drag counts as a
                // tap on each item.
                obj.GetComponent<BoxCollider2D>().isTrigger = false;
                var component = obj.GetComponent<ITappableItem>();
                if (component == null)
                    continue;
                component.HandleTap(this);
            }
            // The list is emptied so the next long press starts with no objects.
            dragObjects.Clear();
        }

        #endregion
        /// <summary>
        /// Filled by BeginDrag, read by DragTo, and cleared by EndDrag.
        /// </summary>
        private List<GameObject> dragObjects = new List<GameObject>();
        private DigitalRubyShared.TapGestureRecognizer tapGesture;
        private DigitalRubyShared.LongPressGestureRecognizer longTapGesture;
    }
}
