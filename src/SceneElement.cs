/*
 * Draws a scene item in one of three states from its ItemStats: locked, acquired but not placed,
 * or placed. Only the middle state is clickable; a click marks the item placed and redraws it.
 * MyStart must be called after thisItem is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GeneralScripts;

public class SceneElement : MonoBehaviour
{
    public ItemStats thisItem;
    public GameObject elementToReplace;
    public GameObject specialEffect;
    public GameObject add;
    Image itemImage;
    Button thisButton;
    Animator animator;

    public void MyStart()
    {
        itemImage = GetComponent<Image>();
        thisButton = gameObject.GetComponent<Button>();
        animator = GetComponent<Animator>();
        DisplayItem();
    }

    private void DisplayItem()
    {
        // Cleared first so that redraws never stack click handlers.
        thisButton.onClick.RemoveAllListeners();
        if (!thisItem.Acquired)
        {
            itemImage.sprite = Resources.Load<Sprite>($"MainScene/SceneElements/{thisItem.Name}_locked");
        }
        else if (thisItem.Acquired && thisItem.CollectedOnTheScene)
        {
            itemImage.sprite = Resources.Load<Sprite>($"MainScene/SceneElements/{thisItem.Name}");
            // A placed item stops catching clicks, hides the element it replaces and turns on its
            // effect.
            itemImage.raycastTarget = false;
            if (elementToReplace != null && elementToReplace.activeSelf)
            {
                elementToReplace.SetActive(false);
            }
            if (specialEffect != null)
            {
                specialEffect.SetActive(true);
            }
        }
        else
        {
            itemImage.sprite = Resources.Load<Sprite>($"MainScene/SceneElements/{thisItem.Name}_unlocked");
            thisButton.onClick.AddListener(UnlockItemOnTheScene);
        }
    }

    private void UnlockItemOnTheScene()
    {
        thisItem.CollectedOnTheScene = true;
        DisplayItem();
    }
}
