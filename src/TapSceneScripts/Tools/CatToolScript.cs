/*
 * A cat tool that repeatedly jumps onto a random visible food item and collects any food it
 * touches. It leaves once it has made enough catches or its lifetime ends. Update alternates a
 * waiting phase of frequency seconds with a catching phase of catchTime seconds. CatchFood picks
 * the target from the generator's tappable pools, and OnCollisionEnter2D collects through
 * ScoreLogic.
 */
using GeneralScripts.Utils;
using System.Linq;
using TapSceneScripts.Logic;
using TapSceneScripts.UIModel;
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class CatToolScript : BaseToolScript
    {
        TapSceneScripts.Logic.ScoreLogic scoreLogic;

        float catchAmount;
        float baseCatchAmount = 5;
        float numberOfCatches;
        float frequency;
        float time;
        float catchTime = 1f;

        bool isCatching;
        GameObject tapController;

        TapItemsGenerator tapGenerator;
        Collider2D thisCollider;

        /// <summary>
        /// Only the base is overridden, so with the default increase of 1, LifeTime is ToolLevel +
        /// 1500 seconds.
        /// </summary>
        public override float BaseLifeTime { get { return 1500; } }

        void Start()
        {
            tapController = GameObject.FindGameObjectWithTag("tapController");
            tapGenerator = tapController.GetComponent<TapItemsGenerator>();
            scoreLogic = tapController.GetComponent<TapSceneScripts.Logic.ScoreLogic>();
            thisCollider = GetComponent<Collider2D>();

            frequency = 2;
            // Starting time at frequency makes the first catch attempt happen on the first Update.
            time = frequency;

            SetUpCatchAmount();
        }

        void SetUpCatchAmount()
        {
            // Example: ToolLevel 2 allows 5 + 2 = 7 catches.
            catchAmount = baseCatchAmount + ToolLevel;
        }

        protected override void Update()
        {
            base.Update();
            time += Time.deltaTime;
            if (time >= frequency && !isCatching)
            {
                time = 0;
                isCatching = true;            
                CatchFood();
            }
            // After catchTime seconds on a target, the cat moves to an off-screen x of minus the
            // full normalized width and the next wait begins.
            if(time >= catchTime && isCatching)
            {
                time = 0;
                isCatching = false;
                gameObject.transform.position = new Vector3(-ScreenUtils.NormalizedScreenWidth, 0, 0);
            }

            // Only attempts that found a target count, since CatchFood increments numberOfCatches
            // only then.
            if(numberOfCatches == catchAmount)
            {
                Destroy(gameObject);
            }
        }

        private void CatchFood()
        {
            // Targets must lie within the visible half-width and half-height and at least 2 units
            // above the bottom edge.
            float maxXPosition = ScreenUtils.NormalizedScreenWidth / 2;
            float maxYPosition = ScreenUtils.NormalizedScreenHeight / 2;
            var tappables = tapGenerator.TapRangesPool.SelectMany(t => t.TappablesPool);
            var foodTappables = tappables.Where(t => t.GetComponent<TapFood>() != null);
            var items = foodTappables
                .Where(f => f.transform.position.y < maxYPosition
                    && f.transform.position.y > -maxYPosition + 2
                    && f.transform.position.x > -maxXPosition
                    && f.transform.position.x < maxXPosition).ToList();
            // With no food in range the cat stays where it is, but isCatching remains set, so the
            // catching phase still runs without counting a catch.
            if (items.Count != 0)
            {
                int randomIndex = Random.Range(0, items.Count());
                var itemPosition = items[randomIndex].transform.position;

                gameObject.transform.position = new Vector3(itemPosition.x, itemPosition.y - 0.3f, itemPosition.z);
                numberOfCatches++;
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "food" || collision.gameObject.tag == "trash"
                || collision.gameObject.tag == "bottle" || collision.gameObject.tag == "can"
                || collision.gameObject.tag == "obstacle")
            {
                if (thisCollider != null)
                {
                    // From here on these two colliders pass through each other; of the listed tags
                    // only food is collected into ScoreLogic and deactivated.
                    Physics2D.IgnoreCollision(collision.collider, thisCollider);

                    if (collision.gameObject.tag == "food")
                    {
                        scoreLogic.AddFoodToList(collision.gameObject.GetComponent<TapFood>());
                        collision.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
