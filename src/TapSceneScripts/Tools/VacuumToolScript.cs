/*
 * Runs a vacuum tool that pulls touched trash toward a fixed end point. Collisions with the listed
 * item tags are ignored, and trash items are also added to a list. Update moves each listed item
 * toward the end point, hides it on arrival and drops it from the list. The end point position is
 * read only once in Start, so later movement of endingPoint is not followed.
 */
using Assets.Scripts.TapSceneScripts.UIModel;
using System.Collections.Generic;
using TapSceneScripts.UIModel;
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class VacuumToolScript : BaseToolScript
    {
        public override float BaseLifeTime
        {
            get
            {
                return 10f;
            }
        }

        Collider2D vacuumCollider;
        public GameObject endingPoint;
        List<TapItem> touchedItemList;
        Vector2 endingPointPosition;
        float previousGravityScale;

        // Use this for initialization
        void Start()
        {
            endingPointPosition = endingPoint.transform.position;
            touchedItemList = new List<TapItem>();
            vacuumCollider = gameObject.GetComponent<Collider2D>();
        }

        // Update is called once per frame
        void Update()
        {
            base.Update();
            if (touchedItemList.Count != 0)
            {
                var arrivedItems = new List<TapItem>();
                foreach (var item in touchedItemList)
                {
                    item.gameObject.transform.position =
                        Vector2.MoveTowards(item.transform.position, endingPointPosition, 0.08f);
                    // Arrival requires both axes to be within 0.01 units of the target.
                    if (Mathf.Abs(item.transform.position.x - endingPointPosition.x) <= 0.01)
                    {
                        if (Mathf.Abs(item.transform.position.y - endingPointPosition.y) <= 0.01)
                        {
                            item.gameObject.SetActive(false);
                            arrivedItems.Add(item);
                        }
                    }
                }
                // Removal happens after the loop because changing a List while enumerating it with
                // foreach throws InvalidOperationException.
                foreach (var item in arrivedItems)
                {
                    if (touchedItemList.Contains(item))
                    {
                        touchedItemList.Remove(item);
                    }
                }
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "trash" || collision.gameObject.tag == "food"
                || collision.gameObject.tag == "bottle" || collision.gameObject.tag == "can" || collision.gameObject.tag == "obstacle")
            {
                // If no Collider2D was found in Start, contacts are neither ignored nor collected.
                if (vacuumCollider != null)
                {
                    Physics2D.IgnoreCollision(collision.collider, vacuumCollider, true);
                    if (collision.gameObject.tag == "trash")
                    {
                        touchedItemList.Add(collision.gameObject.GetComponent<TapItem>());
                    }
                }
            }
        }
    }
}
