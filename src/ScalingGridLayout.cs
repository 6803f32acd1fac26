/*
 * Makes grid cells square by using the object's RectTransform width as both cell width and cell
 * height, once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScalingGridLayout : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        float width = gameObject.GetComponent<RectTransform>().rect.width;
        Vector2 newSize = new Vector2(width, width);
        gameObject.GetComponent<GridLayoutGroup>().cellSize = newSize;
	}
}
