/*
 * Drives one tool slot on the tap screen. myStart creates the use button from a prefab and wires
 * it to UseTool. UseTool activates the assigned ToolBehaviour object and shows a shade that Update
 * fills over the tool's LifeTime before switching the slot to its inactive look. CurrentTool and
 * ToolBehaviour are set from outside and must be assigned before the button is pressed.
 */
using GeneralScripts;
using GeneralScripts.Model;
using TapSceneScripts.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace TapSceneScripts
{
    public class ToolMechanicsScript : MonoBehaviour
    {
        public Button useToolButton;
        public GameObject activeBackground;
        public GameObject inactiveBackground;
        public GameObject activeIcon;
        public GameObject inactiveIcon;

        public GameObject shadeImage;
        public GameObject activeFrame;

        Button toolButton;
        public Tool CurrentTool { get; set; }
        public GameObject ToolBehaviour { get; set; }

        float toolLifeTime;
        bool toolActive;
        float passedTime;

        GameObject tapController;
        TapItemsGenerator tapGenerator;

        /// <summary>
        /// Must run before the button can be used; parenting with worldPositionStays false keeps
        /// the prefab's local layout under this slot instead of its world position.
        /// </summary>
        public void myStart()
        {

            toolButton = Instantiate(useToolButton, transform.position, Quaternion.identity);
            toolButton.transform.SetParent(transform, false);

            tapController = GameObject.FindGameObjectWithTag("tapController");
            tapGenerator = tapController.GetComponent<TapItemsGenerator>();
            toolButton.onClick.AddListener(UseTool);
        }

        // Update is called once per frame
        void Update()
        {
            if (toolActive)
            {
                passedTime += Time.deltaTime;
                // Once elapsed time reaches LifeTime the slot turns inactive; passedTime is zeroed
                // first so the fill set below ends at 0.
                if (passedTime >= toolLifeTime)
                {
                    passedTime = 0;
                    toolActive = false;
                    shadeImage.SetActive(false);
                    ButtonSetUp(false);
                }
                // The fill rises from 0 to 1 over LifeTime; with LifeTime 7, it is 0.5 after 3.5
                // seconds.
                shadeImage.GetComponent<Image>().fillAmount = passedTime / toolLifeTime;
            }
        }

        public void UseTool()
        {
            // LifeTime comes from the same BaseToolScript that destroys its object at that age, so
            // the shade runs for as long as the tool lasts.
            toolLifeTime = ToolBehaviour.GetComponent<BaseToolScript>().LifeTime;
            shadeImage.SetActive(true);
            activeFrame.SetActive(true);
            toolActive = true;
            ToolBehaviour.SetActive(true);
            // Each use resets the tool's regeneration countdown to its base value.
            CurrentTool.regenerationTime = CurrentTool.regenerationBaseTime;
        }

        public void ButtonSetUp(bool active)
        {
            // With no ToolBehaviour assigned, the slot's look is left unchanged.
            if(ToolBehaviour != null)
            {
                activeFrame.SetActive(false);
                activeIcon.SetActive(active);
                inactiveIcon.SetActive(!active);

                activeBackground.SetActive(active);
                inactiveBackground.SetActive(!active);

                var imgComponent = activeIcon.GetComponent<Image>();

                if (active)
                {
                    imgComponent.sprite =
                        Resources.Load<Sprite>($"GeneralSprites/{CurrentTool.Name}");
                }
                else
                {
                    imgComponent.sprite =
                        Resources.Load<Sprite>("GeneralSprites/locked");
                }
            }
        }
    }
}
