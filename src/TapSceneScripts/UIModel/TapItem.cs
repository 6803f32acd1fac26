/*
 * Base behaviour for a falling, tappable item kept in an object pool. Start derives two heights
 * from the main camera and finds the shared generator and achievement counter. Update reports a
 * possible catch once per fall for items with a non-negative score, and it deactivates the item
 * when the item drops below the recycle height. HandleTap applies the combo multiplier to
 * tapScore, adds the score, shows the floating text and deactivates the item, and subclasses call
 * it before adding their own effects. Deactivating rather than destroying lets the pool reuse the
 * object, so the per-fall state is reset each time.
 */
using TapSceneScripts.Animation;
using TapSceneScripts.Logic;
using TapSceneScripts.Model;
using UnityEngine;

namespace TapSceneScripts.UIModel
{
    public class TapItem : MonoBehaviour, ITappableItem
    {
        float yDestroyPosition;
        private GameObject tapController;
        private TapItemsGenerator itemGenerator;
        private CountAchivements countAchivements;
        private GameObject textObjectPrefab;

        public int tapScore;
        public int requiredLevel;
        public int requiredContainerLevel;
        public int maxContainerLevel;
        public int dropChance;

        float countTapPosition;
        bool counted = false;
        bool countable;


        public int RequiredHoboLevel
        {
            get
            {
                return requiredLevel;
            }
        }

        public int RequiredContainerLevel
        {
            get
            {
                return requiredContainerLevel;
            }
        }
        public int MaxContainerLevel
        {
            get
            {
                return maxContainerLevel;
            }
        }
        public int DropChance
        {
            get
            {
                return dropChance;
            }
        }

        /// <summary>
        /// A score of zero counts as positive.
        /// </summary>
        public bool IsPositive
        {
            get
            {
                return tapScore >= 0;
            }
        }

        protected virtual void Start()
        {
            // With an orthographicSize of 5, an item counts as a possible catch once it is at or
            // below y 2.5, and it is recycled below y -10.
            yDestroyPosition = -Camera.main.orthographicSize * 2f;
            countTapPosition = Camera.main.orthographicSize / 2;
            textObjectPrefab = Resources.Load<GameObject>("TapScene/textPrefab");

            tapController = GameObject.FindGameObjectWithTag("tapController");
            itemGenerator = tapController.GetComponent<TapItemsGenerator>();
            countAchivements = tapController.GetComponent<CountAchivements>();
            // Items with a negative tapScore never count as possible catches.
            countable = tapScore >= 0;
        }

        void Update()
        {
            if (!counted && countable)
            {
                if (transform.position.y <= countTapPosition)
                {
                    counted = true;
                    countAchivements.AddPossibleCatch();
                }
            }
            if (transform.position.y < yDestroyPosition)
            {
                if (gameObject != null)
                {
                    var rb = GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        // Clearing the velocity keeps a reused item from inheriting its old speed.
                        rb.velocity = Vector3.zero;
                        rb.angularVelocity = 0;
                    }
                    // This is reset so the item counts again on its next fall from the pool.
                    counted = false;
                    gameObject.SetActive(false);
                }
            }
        }

        void OnDrawGizmos()
        {
            BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
            if (boxCollider != null)
            {
                Vector2 offset = boxCollider.offset;
                Vector2 size = boxCollider.size * 0.5f;
                // These are the corners of the collider box in world space, including offset,
                // rotation and scale, and they are drawn as a red outline in the Scene view.
                Vector2[] points = new Vector2[] {
                transform.TransformPoint(new Vector2(-size.x, -size.y) + offset),
                transform.TransformPoint(new Vector2(size.x, -size.y) + offset),
                transform.TransformPoint(new Vector2(size.x, size.y) + offset),
                transform.TransformPoint(new Vector2(-size.x, size.y) + offset)
                };

                Gizmos.color = Color.red;
                Gizmos.DrawLine(points[0], points[1]);
                Gizmos.DrawLine(points[1], points[2]);
                Gizmos.DrawLine(points[2], points[3]);
                Gizmos.DrawLine(points[3], points[0]);
            }
        }

        public virtual void HandleTap(TapItemLogic tapLogic)
        {
            // The combo logic is told whether the tap was positive; for example, a tapScore of 10
            // with a bonus of 2 adds 20.
            var bonus = tapLogic.ComboScript.HandleTapCombo(tapScore >= 0);
            tapLogic.ScoreLogicScript.AddToScore(tapScore * bonus);
            tapLogic.EffectsLogic.DisplayTapText(transform.position, tapScore * bonus);
            counted = false;
            gameObject.SetActive(false);
        }
    }
}
