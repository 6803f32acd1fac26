/*
 * Runs a spray tool whose lifetime comes from SprayLogic and whose fire length grows with tool
 * level. Start finds the scene's fire object, stretches it and reshapes this object's box collider
 * to match. On contact, items with the listed tags stop colliding with the spray, and trash is
 * also hidden.
 */
using Assets.Scripts.TapSceneScripts.UIModel;
using ToolScene.Logic;
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class SprayToolScript : BaseToolScript
    {
        SprayLogic sprayLogic = new SprayLogic();

        public override float BaseLifeTime
        {
            get
            {
                return sprayLogic.baseLifeTime;
            }
        }

        public override float LifeTimeIncrease
        {
            get
            {
                return sprayLogic.lifeIncrease;
            }
        }

        Collider2D sprayCollider;
        GameObject fireObject;

        // Use this for initialization
        void Start()
        {
            fireObject = GameObject.FindGameObjectWithTag("fire");
            sprayCollider = gameObject.GetComponent<Collider2D>();
            SetUpFireLength();
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "food" || collision.gameObject.tag == "trash" || collision.gameObject.tag == "can"
                || collision.gameObject.tag == "bottle" || collision.gameObject.tag == "obstacle" ||
                collision.gameObject.tag == "superBottle")
            {
                Physics2D.IgnoreCollision(collision.collider, sprayCollider, true);
                // Trash is deactivated as well as ignored, so the spray removes it on first
                // contact.
                if (collision.gameObject.tag == "trash")
                {
                    collision.gameObject.SetActive(false);
                }
            }

        }

        private void SetUpFireLength()
        {
            Vector3 itemSize = fireObject.transform.localScale;
            Vector3 newSize = itemSize * (0.9f + ToolLevel * 0.1f);
            fireObject.transform.localScale = new Vector3(newSize.x, itemSize.y, itemSize.z);
            // This measures the extra x scale in steps of 0.05. For example, a fire x scale of 0.5
            // at level 2 becomes 0.55, so diff is 1, the fire moves -0.35 along its local x, and
            // the collider gets offset (-0.07, 0.4) and size (1.28, 0.8).
            float diff = (newSize.x - itemSize.x) / 0.05f;
            fireObject.transform.Translate(-diff * 0.35f, 0, 0);
           var boxCollider= gameObject.GetComponent<BoxCollider2D>();
            boxCollider.offset = new Vector2(-diff * 0.17f + 0.1f, 0.4f);
            
            boxCollider.size= new Vector3(diff * 0.28f + 1f, 0.8f, 0);
        }
    }
}
