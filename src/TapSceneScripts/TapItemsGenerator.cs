/*
 * Runs a timed tap round. Start builds pooled, inactive item instances grouped into cumulative
 * probability ranges, then starts the Generate coroutine and the clock. Generate repeatedly draws
 * a number in [0,1], picks the range holding it, activates a random inactive instance, places it
 * near or above the top of the view, and waits GenerationTime. Update counts round time, pausing
 * while duringBonus is set. At clickerLifeTime it stops spawning and hides items still above the
 * screen; three seconds later, or once gameEnded is set, it shows the result panel. Gravity of
 * every pooled body goes through SwitchGravityScale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GeneralScripts;
using GeneralScripts.Logic;
using GeneralScripts.Model;
using TapSceneScripts.Model;
using TapSceneScripts.UIModel;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace TapSceneScripts
{
    public class TapItemsGenerator : MonoBehaviour
    {
        public GameObject resultPanel;
        public GameObject coffeeEffect;

        ClockController clockController;
        private readonly float displayResultTime = 3;
        private float clickerLifeTime;

        private float lifeTime;

        /// <summary>
        /// Target total instance count; each range gets its share of 40, with at least one
        /// instance.
        /// </summary>
        private readonly int poolSize = 40;


        private double screenHeight;
        public bool gameEnded = false;

        private float minGenerationPosition;
        private float maxGenerationPosition;
        private float yGenerationPosition;
        private Vector3 generationPosition;

        private bool playing = true;
        public bool isGenerating = true;

        private float baseGravityScale = 0.3f;

        private bool duringBonus;

        public float SlowMultiplier { get; private set; } = 1f;

        /// <summary>
        /// The interval is 0.5 minus log base 12000 of (level × 0.6), floored at 0.15 s and then
        /// scaled by SlowMultiplier. Level 1 gives about 0.55 s and level 10 about 0.31 s. From
        /// level 45 on, the floor applies.
        /// </summary>
        private float GenerationTime
        {
            get
            {
                var hoboLevel = GameControlScript.Instance.Player.Level;
                var generationTime = Math.Log(hoboLevel * 0.6, 12000) * -1;
                generationTime += 0.5;
                if(generationTime < 0.15)
                {
                    generationTime = 0.15;
                }
                generationTime *= SlowMultiplier;
                return (float) generationTime;
            }
        }

        public List<GameObject> TapItems;

        private CountAchivements countAchivements;

        public List<TappableRangeModel> TapRangesPool = new List<TappableRangeModel>();

        void Start()
        {
            clockController = GetComponent<ClockController>();
            var clothesLogic = new ClothesLogic();
            clickerLifeTime = clothesLogic.GetTapTime(GameControlScript.Instance.Player);
            countAchivements = gameObject.GetComponent<CountAchivements>();
            // Orthographic view width is size × 2 × aspect. Size 5 on a 1080×1920 screen gives
            // height 10 and width 5.625, so x spans ±2.8125. y = 10 lies above the visible top
            // when the camera is centred at 0.
            var screenWidth = Camera.main.orthographicSize * 2.0 * Screen.width / Screen.height;
            minGenerationPosition = (float)(-screenWidth) / 2f;
            maxGenerationPosition = (float)screenWidth / 2f;
            screenHeight = Camera.main.orthographicSize * 2.0;
            yGenerationPosition = (float)screenHeight;
            // The pool must exist before SetBaseFallingParameters and Generate, since both walk
            // TapRangesPool.
            PrepareObjectPool(TapItems);
            SetBaseFallingParameters();
            StartCoroutine(Generate());
            clockController.StartClock(clickerLifeTime);
        }

        void Update()
        {
            if(!duringBonus)
                lifeTime += Time.deltaTime;
            // The playing flag makes the end-of-round stop run once; StopAllCoroutines ends
            // Generate.
            if (lifeTime >= clickerLifeTime && playing)
            {
                playing = false;
                clockController.playing = false;
                StopAllCoroutines();
                DeactivateItems();
            }
            if (lifeTime >= clickerLifeTime + displayResultTime || gameEnded)
            {
                resultPanel.SetActive(true);
                // Resetting lifeTime stops the time condition from repeating; with gameEnded set,
                // the panel is re-activated every frame.
                lifeTime = 0;
            }
        }

        private IEnumerator Generate()
        {
            while (isGenerating)
            {
                var sector = UnityEngine.Random.Range(0f, 1f);

                // only items that are not active
                // A sector at or past the last range, which may end just below 1, takes the last.
                var selectedRange = TapRangesPool.FirstOrDefault(t => t.Range > sector) ?? TapRangesPool.Last();
                // If every instance in the chosen range is already active, nothing spawns this
                // cycle, but the wait still happens. With ranges 0.3, 0.5 and 1.0, a draw of 0.42
                // picks the 0.5 range.
                var inactiveItems = selectedRange.TappablesPool.Where(t => t.activeInHierarchy == false).ToList();
                if (inactiveItems.Count > 0)
                {
                    var selectedIndex = UnityEngine.Random.Range(0, inactiveItems.Count());
                    var randomItem = inactiveItems[selectedIndex];
                    randomItem.SetActive(true);
                    var tappable = randomItem.GetComponent<ITappableItem>();
                    // generate item
                    if (tappable is TapBrick)
                    {
                        // Bricks are placed inside 80% of the width with no push; other items get
                        // a random sideways push, each side with 50 of 100 chances.
                        PositionHeavyElement(randomItem);
                    }
                    else
                    {
                        PositionElement(randomItem, true);
                        AddForceToFallingObject(randomItem, UnityEngine.Random.Range(0, 100) >= 50);
                    }
                }

                yield return new WaitForSeconds(GenerationTime);
            }
            yield break;
        }

        /// <summary>
        /// y falls within ±20% of yGenerationPosition; for a height of 10 that is [8,12], or
        /// [-8,-4] when up is false.
        /// </summary>
        private void PositionElement(GameObject item, bool up)
        {
            var xPosition = UnityEngine.Random.Range(minGenerationPosition, maxGenerationPosition);
            var yPosition = UnityEngine.Random.Range(yGenerationPosition -
                            0.2f * yGenerationPosition, yGenerationPosition + 0.2f * yGenerationPosition);
            if (up)
                generationPosition = new Vector3(xPosition, yPosition, 0);
            else
                generationPosition = new Vector3(xPosition, yPosition - 1.6f * (float)screenHeight, 0);

            item.transform.position = generationPosition;
        }

        private void PositionHeavyElement(GameObject item)
        {
            // Bricks stay within 80% of each half width, e.g. ±2.25 for a width of 5.625.
            var xPosition = UnityEngine.Random.Range(0.8f * minGenerationPosition, 0.8f * maxGenerationPosition);
            var yPosition = UnityEngine.Random.Range(yGenerationPosition -
                            0.2f * yGenerationPosition, yGenerationPosition + 0.2f * yGenerationPosition);
            generationPosition = new Vector3(xPosition, yPosition, 0);
            item.transform.position = generationPosition;
        }

        private void DeactivateItems()
        {
            var items = TapRangesPool.SelectMany(t => t.TappablesPool);
            foreach (var item in items)
            {
                // Only items above half the height plus 1 (y > 6 for a height of 10) are hidden;
                // items already in view stay active.
                if (item.transform.position.y > 0.5 * screenHeight + 1)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        private void AddForceToObject(GameObject item)
        {
            // Integer Range excludes its maximum: sideways force is -40..39 and upward force is
            // 350..499.
            var randomForce = UnityEngine.Random.Range(-40, 40);
            var randomForceUp = UnityEngine.Random.Range(350, 500);
            var body = item.GetComponent<Rigidbody2D>();
            body.AddForce(new Vector2(randomForce, randomForceUp));
        }

        private void AddForceToFallingObject(GameObject fallingItem, bool right)
        {
            // Sideways force is 0..199, negated for a leftward push; upward force is 0..119.
            var randomForce = UnityEngine.Random.Range(0, 200);
            var randomForceUp = UnityEngine.Random.Range(0, 120);

            if (!right)
                randomForce *= -1;

            var body = fallingItem.GetComponent<Rigidbody2D>();
            body.AddForce(new Vector2(randomForce, randomForceUp));
        }

        /// <summary>
        /// Touches only the given list, unlike SwitchGravityScale, which covers every pool.
        /// </summary>
        public void ChangeGravityScale(List<GameObject> targetPool, FallingObjectModel model)
        {
            foreach(var item in targetPool)
            {
                item.GetComponent<Rigidbody2D>().gravityScale = model.GravityScale;
            }
        }

        private void PrepareObjectPool(List<GameObject> prefabs)
        {
            var player = GameControlScript.Instance.Player;
            var hoboLevel = player.Level;
            var containerLevel = player.Passives.ContainerLevel;

            // Null prefabs, prefabs without ITappableItem, and prefabs outside the player's level
            // or container-level limits are dropped.
            var available = prefabs.Where(p =>
            {
                var tappable = p?.GetComponent<ITappableItem>();
                if (tappable == null || hoboLevel < tappable.RequiredHoboLevel || containerLevel < tappable.RequiredContainerLevel ||
                    containerLevel > tappable.MaxContainerLevel) return false;

                return true;
            }
            );

            var positive = available.Where(p =>
            {
                var tappable = p?.GetComponent<ITappableItem>();
                return tappable.IsPositive;
            }
            );

            // Except has set semantics, so a duplicated negative prefab appears only once, while
            // positives keep duplicates.
            var negative = available.Except(positive);

            // Negatives fill [0, TapDifficulty) and positives fill the rest, each split by drop
            // chance within its group. With difficulty 0.3 and negatives A(2) and B(1), the bounds
            // are 0.2 and 0.3. With positives C(3) and D(1), the bounds are 0.825 and 1.0.
            var negativeShare = player.TapDifficulty;
            var positiveShare = 1.0f - negativeShare;

            var positiveSum = positive.Sum(p => p?.GetComponent<ITappableItem>()?.DropChance ?? 0);
            var negativeSum = negative.Sum(p => p?.GetComponent<ITappableItem>()?.DropChance ?? 0);

            var objects = new List<TappableRangeModel>();

            float negativeRangeStart = 0.0f;
            foreach (var prefab in negative)
            {
                var itemDropChance = prefab?.GetComponent<ITappableItem>()?.DropChance ?? 0f;
                float percentageOfRange = negativeShare * (itemDropChance / (float)negativeSum);
                var range = negativeRangeStart + percentageOfRange;

                var itemPool = new List<GameObject>();
                // A fractional count rounds up through the loop condition: 40 × 0.18 = 7.2 yields
                // 8 instances.
                for (int i = 0; i < Math.Max(1f, poolSize * percentageOfRange); i++)
                {
                    var item = Instantiate(prefab);
                    item.SetActive(false);
                    itemPool.Add(item);
                }

                objects.Add(new TappableRangeModel
                {
                    Range = range,
                    TappablesPool = itemPool
                });
                negativeRangeStart += percentageOfRange;

            }
            var positiveRangeStart = negativeShare;
            foreach (var prefab in positive)
            {
                float itemDropChance = prefab?.GetComponent<ITappableItem>()?.DropChance ?? 0f;
                float percentageOfRangePositive = positiveShare * (itemDropChance / (float)positiveSum);
                var rangePositive = positiveRangeStart + percentageOfRangePositive;

                var positiveItemPool = new List<GameObject>();
                for (int i = 0; i < Math.Max(1f, poolSize * percentageOfRangePositive); i++)
                {
                    var item = Instantiate(prefab);
                    item.SetActive(false);
                    positiveItemPool.Add(item);
                }

                objects.Add(new TappableRangeModel
                {
                    Range = rangePositive,
                    TappablesPool = positiveItemPool
                });
                positiveRangeStart += percentageOfRangePositive;
            }


            // Sorting by upper bound lets FirstOrDefault in Generate find the lowest range above
            // the draw.
            TapRangesPool = objects.OrderBy(t => t.Range).ToList();
        }

        /// <summary>
        /// Stores the multiplier for the next GenerationTime and scales every pooled body's
        /// gravity. A multiplier of 0.5 gives gravity 0.15 and halves the spawn wait.
        /// </summary>
        public void HandleSlowTime(float slowMultiplier)
        {
            SlowMultiplier = slowMultiplier;
            SwitchGravityScale(baseGravityScale * slowMultiplier);
        }

        /// <summary>
        /// Restores a multiplier of 1 and the base gravity of 0.3.
        /// </summary>
        public void SetBaseFallingParameters()
        {
            SlowMultiplier = 1;
            SwitchGravityScale(baseGravityScale);
        }

        public void SwitchGravityScale(float gravityScale)
        {
            var items = TapRangesPool.SelectMany(t => t.TappablesPool);
            foreach (var item in items)
            {
                item.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
            }
        }

        /// <summary>
        /// Puts every pooled body to sleep or wakes it, without changing gravity scale.
        /// </summary>
        public void TurnGravity(bool gravityFlag)
        {
            var items = TapRangesPool.SelectMany(t => t.TappablesPool);
            foreach (var item in items)
            {
                if(gravityFlag)
                    item.GetComponent<Rigidbody2D>().WakeUp();
                else
                    item.GetComponent<Rigidbody2D>().Sleep();
            }
        }

        public void StopTapGenerator()
        {
            // The Generate loop exits after its current wait, and gameEnded makes Update show the
            // result panel on the next frame.
            isGenerating = false;
            DeactivateItems();
            gameEnded = true;
        }
    }
}
