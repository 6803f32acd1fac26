/*
 * Drives a rake tool that rises up the screen during its four-second lifetime. Start widens the
 * teeth according to tool level, caches the teeth's collider and places the rake at the lower
 * left. Update runs the shared BaseToolScript update and then moves the rake upward each frame.
 * Items with the listed tags stop colliding with the teeth on first contact, so only items with
 * other tags keep hitting them.
 */
using Assets.Scripts.TapSceneScripts.UIModel;
using GeneralScripts.Utils;
using TapSceneScripts.UIModel;
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class RakeToolScript : BaseToolScript
    {
        Collider2D rakeCollider;
        float movePortion;
        public GameObject rakeTeeth;

        public override float LifeTime
        {
            get
            {
                return 4f;
            }
        }

        // Use this for initialization
        void Start()
        {
            SetUpWidth();
            var height = ScreenUtils.NormalizedScreenHeight;
            var width = ScreenUtils.NormalizedScreenWidth;
            rakeCollider = rakeTeeth.GetComponent<Collider2D>();
            // This speed covers one full normalized screen height in LifeTime seconds; for
            // example, a height of 10 gives 2.5 units per second.
            movePortion = height / LifeTime;
            transform.position = new Vector3(-width * 0.2f, -height * 0.5f, 0f);
        }

        // Update is called once per frame
        void Update()
        {
            base.Update();
            transform.Translate(0, movePortion * Time.deltaTime, 0);
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "food" || collision.gameObject.tag == "can"
                || collision.gameObject.tag == "bottle" || collision.gameObject.tag == "obstacle" ||
                collision.gameObject.tag == "superBottle")
            {
                Physics2D.IgnoreCollision(collision.collider, rakeCollider, true);
            }

        }

        private void SetUpWidth()
        {
            Vector3 itemSize = rakeTeeth.transform.localScale;
            Vector3 newSize = itemSize * (0.9f + ToolLevel * 0.1f);
            rakeTeeth.transform.localScale = new Vector3(newSize.x, itemSize.y, itemSize.z);
        }
    }
}
