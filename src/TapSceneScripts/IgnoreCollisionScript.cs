/*
 * On the first contact with an object tagged bottle, superBottle or obstacle, tells 2D physics to
 * ignore collisions between that collider and this object's collider, so later contacts pass
 * through.
 */
using UnityEngine;

namespace TapSceneScripts
{
    public class IgnoreCollisionScript : MonoBehaviour
    {
        private Collider2D thisCollider;

        void Start()
        {
            thisCollider = GetComponent<Collider2D>();
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "bottle" || collision.gameObject.tag == "superBottle" || collision.gameObject.tag == "obstacle")
            {
                // Without a Collider2D on this object, the contact is left alone.
                if (thisCollider != null)
                {
                    Physics2D.IgnoreCollision(collision.collider, thisCollider);
                }
            }
        }
    }
}
