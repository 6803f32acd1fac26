/*
 * Exposes a collectable item's sprite, read from the first SpriteRenderer on it or its children.
 */
using TapSceneScripts.Logic;
using TapSceneScripts.UIModel;
using UnityEngine;

namespace Assets.Scripts.TapSceneScripts.UIModel
{
    public class CollectableTapItem : TapItem
    {
        public Sprite CollectableSprite => gameObject.transform.GetComponentInChildren<SpriteRenderer>()?.sprite;
    }
}
