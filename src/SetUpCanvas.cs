using UnityEngine;

public class SetUpCanvas : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs a Canvas on the same object. From here on the canvas is drawn by a camera.
		GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
	}
}
