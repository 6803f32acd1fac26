/*
 * Dog tool that swings a scene tail object back and forth and lets falling items pass through the
 * tail. With the base defaults its lifetime is 8 seconds plus ToolLevel.
 */
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class DogToolScript : BaseToolScript
    {
        GameObject tail;

        float maxRotation = 80f;

        float time;
        float moveTime = 1f;
        bool moveRight = true;

        Collider2D petCollider;

        public override float BaseLifeTime { get { return 8; } }

        void Start()
        {
            // The tail is the first object found with the "tail" tag anywhere in the scene, not
            // necessarily a child of this object.
            tail = GameObject.FindGameObjectWithTag("tail");
            petCollider = tail.GetComponent<Collider2D>();
        }

        // Update is called once per frame
        void Update()
        {
            base.Update();
            time += Time.deltaTime;
            // Direction flips each time more than moveTime seconds pass, so at 120 degrees per
            // second the tail sweeps about 120 degrees each way.
            if (time > moveTime)
            {
                time = 0;
                moveRight = !moveRight;
            }

            MovePet();
        }

        void MovePet()
        {
            if (moveRight)
            {
                tail.transform.Rotate(0, 0, -120 * Time.deltaTime);
            }

            if (!moveRight)
            {
                tail.transform.Rotate(0, 0, 120 * Time.deltaTime);
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            // Only these tags stop colliding with the tail; "trash" is not listed, so trash still
            // collides with it.
            if (collision.gameObject.tag == "food" || collision.gameObject.tag == "bottle"
                || collision.gameObject.tag == "can" || collision.gameObject.tag == "obstacle")
            {
                if (petCollider != null)
                {
                    Physics2D.IgnoreCollision(collision.collider, petCollider);
                }
            }
        }
    }
}
