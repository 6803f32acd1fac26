/*
 * Pigeon tool that paces left and right across the middle of the screen and collects the bottles
 * and cans it touches. It scores 5 per bottle and 2 per can through ScoreLogic. Movement runs in
 * Update after the base lifetime check, and collection happens in OnCollisionEnter2D.
 */
using GeneralScripts;
using GeneralScripts.Model;
using GeneralScripts.Utils;
using TapSceneScripts.Logic;
using TapSceneScripts.UIModel;
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class PigeonToolScript : BaseToolScript
    {
        TapSceneScripts.Logic.ScoreLogic scoreLogic;

        Collider2D thisCollider;
        ToolStats toolStats;

        bool moveRight = true;
        float maxXPosition = 1.5f;

        GameObject tapController;
        TapItemsGenerator tapGenerator;

        Collider2D petCollider;
        /// <summary>
        /// With the default increase of 1, LifeTime is 8 + ToolLevel seconds.
        /// </summary>
        public override float BaseLifeTime { get { return 8; }
        }

        void Start()
        {
            petCollider = GetComponent<Collider2D>();
            tapController = GameObject.FindGameObjectWithTag("tapController");
            tapGenerator = tapController.GetComponent<TapItemsGenerator>();
            scoreLogic = tapController.GetComponent<TapSceneScripts.Logic.ScoreLogic>();
            thisCollider = GetComponent<Collider2D>();
            toolStats = GetComponent<ToolStats>();
        }


        protected override void Update()
        {
            base.Update();
            MovePet();
        }

        void MovePet()
        {
            // Moves at one unit per second between x = -1.5 and 1.5. On the frame an edge is
            // reached the flag flips and the second branch also runs, so that frame's moves cancel
            // out.
            if (moveRight)
            {
                transform.Translate(Vector3.right * Time.deltaTime);
                if (transform.position.x >= maxXPosition)
                {
                    moveRight = false;
                }
            }

            if (!moveRight)
            {
                transform.Translate(Vector3.left * Time.deltaTime);
                if (transform.position.x <= -maxXPosition)
                {
                    moveRight = true;
                }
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
                    // Every listed tag stops colliding physically with the pigeon. Bottles and
                    // cans are also scored and deactivated, while food, trash and obstacles just
                    // pass through.
                    Physics2D.IgnoreCollision(collision.collider, thisCollider);

                    if (collision.gameObject.tag == "bottle")
                    {
                        scoreLogic.AddToScore(5);
                        collision.gameObject.SetActive(false);
                    }

                    if (collision.gameObject.tag == "can")
                    {
                        scoreLogic.AddToScore(2);
                        collision.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
