/*
 * Food holds a named item's stack count and the life bonus looked up from its name at
 * construction. IncreaseCount adds one to the stack.
 */
using UnityEngine;

namespace GeneralScripts.Model
{
    public class Food
    {
        public Food(string Name)
        {
            name = Name;
            // Runs after name is assigned, because the lookup switches on it.
            SetUpFoodStats();
        }

        public float lifeBonus;
        public string name;
        public int count = 1;

        /// <summary>
        /// Names outside the five cases leave lifeBonus at 0, and matching is exact and
        /// case-sensitive.
        /// </summary>
        private void SetUpFoodStats()
        {
            switch (name)
            {
                case "Apple":
                    lifeBonus = 1.5f;
                    break;

                case "Fishes":
                    lifeBonus = 2f;
                    break;

                case "Sausage":
                    lifeBonus = 6f;
                    break;

                case "Loaf":
                    lifeBonus = 3f;
                    break;

                case "Mushroom":
                    lifeBonus = 4f;
                    break;
            }
        }

        public void IncreaseCount()
        {
            count++;
        }
    }
}
