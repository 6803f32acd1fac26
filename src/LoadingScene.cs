/*
 * Activates the seed objects one at a time, every half second, and then loads HoboScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour {

    public List <GameObject> seeds;

    private int seedNumber;
    private bool loadingScene = true;
	// Use this for initialization
	void Start () {
        StartCoroutine(LoadHoboScene());
	}

    IEnumerator LoadHoboScene() {
        while (loadingScene)
        {
            // With 4 seeds, the scene loads two seconds after starting; with an empty list, it
            // loads at once.
            if (seeds.Count <= seedNumber)
            {
                SceneManager.LoadScene("HoboScene");
                yield break;
            }
            seeds[seedNumber].SetActive(true);
            seedNumber++;
            yield return new WaitForSeconds(0.5f);
        }       
    }
}
