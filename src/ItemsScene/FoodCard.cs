/*
 * Fills one card's UI from a Food and keeps that Food as CurrentFood.
 */
using UnityEngine;
using UnityEngine.UI;
using GeneralScripts.Logic;
using GeneralScripts.Model;

namespace ItemsScene
{
    public class FoodCard : MonoBehaviour
    {
        public Text countText;
        public Text nameText;
        public Text bonusText;
        public Image foodImage;

        public Food CurrentFood { get; private set; }

        public void DisplayFood(Food food)
        {
            CurrentFood = food;
            countText.text = food.count.ToString();
            nameText.text = food.name;
            // One decimal plus a percent sign, so 1.5 shows as 1.5%.
            bonusText.text = food.lifeBonus.ToString("0.0") + "%";
            // The sprite name is the food name plus Big, so Apple loads GeneralSprites/AppleBig.
            foodImage.sprite = Resources.Load<Sprite>($"GeneralSprites/{food.name}Big");
        }
    }
}
