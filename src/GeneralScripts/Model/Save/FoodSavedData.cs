/*
 * Serializable record of one food stack: its name and count.
 */
using System;

namespace GeneralScripts.Model.Save
{
    [Serializable]
    public class FoodSavedData
    {
        public string foodName;
        public int count;
    }
}
