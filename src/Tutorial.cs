/*
 * Walks the player through a ten-step tutorial. Every click on a listened tab, back or
 * scene-element button advances step, and ChangeText sets the guide's message and position for
 * that step. SetUpShields leaves one of the six buttons clickable and shows its arrow, steering
 * which click comes next. The final step clears the player's FirstGame flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GeneralScripts;
using GeneralScripts.Utils;

public class Tutorial : MonoBehaviour {

	public GameObject tutorialObject;
	public Button passivesButton;
	public Button toolsButton;
	public Button foodButton;
	public Button statsButton;
	public Button playButton;
	public Button sceneElementButton;

	public GameObject arrow1, arrow2, arrow3, arrow4, arrow5, arrow6;
	public GameObject passiveArrow;

	public Button backPassives, backtools, backFoods, backStats;

	private Vector3 position1;
	private Vector3 position2;
	private Vector3 position3;
	public Text hoboText;
	List<Button> buttonsList;
	List<GameObject> arrowsList;

	/// <summary>
	/// Starts at 0; steps above 9 match no case, so further clicks change nothing.
	/// </summary>
	private int step;

	private float screenWidth;
	private float screenHeight;

	// Use this for initialization
	void Start () {
		// The play button gets no listener here, so clicking it does not advance the tutorial.
		passivesButton.onClick.AddListener(ChangeTab);
		backPassives.onClick.AddListener(ChangeTab);
		toolsButton.onClick.AddListener(ChangeTab);
		backtools.onClick.AddListener(ChangeTab);
		foodButton.onClick.AddListener(ChangeTab);
		backFoods.onClick.AddListener(ChangeTab);
		statsButton.onClick.AddListener(ChangeTab);
		backStats.onClick.AddListener(ChangeTab);
		sceneElementButton.onClick.AddListener(ChangeTab);

		// Order matters: a button's index here is the shield number passed to SetUpShields, and it
		// lines up with the arrow at the same index in arrowsList. For example, 1 is toolsButton
		// with arrow2.
		buttonsList = new List<Button>();
		buttonsList.Add(passivesButton);
		buttonsList.Add(toolsButton);
		buttonsList.Add(foodButton);
		buttonsList.Add(statsButton);
		buttonsList.Add(playButton);
		buttonsList.Add(sceneElementButton);

		arrowsList = new List<GameObject>();
		arrowsList.Add(arrow1);
		arrowsList.Add(arrow2);
		arrowsList.Add(arrow3);
		arrowsList.Add(arrow4);
		arrowsList.Add(arrow5);
		arrowsList.Add(arrow6);

		screenWidth = ScreenUtils.NormalizedScreenWidth;
		screenHeight = ScreenUtils.NormalizedScreenHeight;

		// Positions are world offsets scaled from the normalized screen size, all slightly left of
		// the origin: position1 is 10% below, position2 25% below and position3 30% above.
		position1 = new Vector3((-screenWidth * 0.03f), (-screenHeight * 0.1f), 0);
		position2 = new Vector3((-screenWidth * 0.03f), (-screenHeight * 0.25f), 0);
		position3 = new Vector3((-screenWidth * 0.03f), (screenHeight * 0.3f), 0);

		SetUpShields(0);
		ChangeText();
	}

	public void ChangeTab()
	{
		step++;
		ChangeText();		
	}

	private void ChangeText()
	{
		switch(step)
		{
			case 0:
			hoboText.text = "Hello! Can you help me arange this place? Let me tell you what's going on";
			tutorialObject.transform.position = position1;
			break;
			case 1:
			hoboText.text = "Here you can upgrade statistics which will improve Tap Game, and sometimes get new item or outfit!";
			passiveArrow.SetActive(true);
			break;
			case 2:
			hoboText.text = "Collect unlocked items and improve our yard";
			tutorialObject.transform.position = position3;
			passiveArrow.SetActive(false);
			// Unlocks sceneElementButton, whose click moves the tutorial to step 3.
			SetUpShields(5);
			break;
			case 3:
			hoboText.text = "Let's go on";
			SetUpShields(1);
			break;
			case 4:
			hoboText.text = "Tools will make our lifes easier while playing Tap Game, remember about upgrades to make them more efficient!";
			tutorialObject.transform.position = position2;
			break;
			case 5:
			hoboText.text = "One more useful thing";
			tutorialObject.transform.position = position1;
			SetUpShields(2);
			break;
			case 6:
			hoboText.text = "Don't forget about collecting food, it might be our only way to survive in here";
			tutorialObject.transform.position = position2;
			break;
			case 7:
			hoboText.text = "Ok, one more thing before we start";
			tutorialObject.transform.position = position1;
			SetUpShields(3);
			break;
			case 8:
			hoboText.text = "Here you can find all useful informations, curious one";
			tutorialObject.transform.position = position2;
			break;
			case 9:
			hoboText.text = "All right, done with jibber jabber. Let's make some money!";
			tutorialObject.transform.position = position1;
			// Clearing FirstGame marks the tutorial done; SetUpShields(4) then leaves only the
			// play button enabled.
			GameControlScript.Instance.Player.FirstGame = false;
			SetUpShields(4);
			break;
		}
	}

	private void SetUpShields(int shieldNumber)
	{
		// Disables each button and hides each arrow, which needs arrowsList to be at least as long
		// as buttonsList; both hold six.
		for(int i=0; i<buttonsList.Count; i++)
        {
			buttonsList[i].interactable = false;
			arrowsList[i].SetActive(false);
        }

		buttonsList[shieldNumber].interactable = true;
		arrowsList[shieldNumber].SetActive(true);
	}

}
