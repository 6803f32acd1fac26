/*
 * Fills a dropdown with fixed location names and records the one picked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace InitialSceneScripts
{
    public class DropdownScript : MonoBehaviour
    {
        public Dropdown dropdown;
        List<string> locations;

        public Text selectedText;

        public string selectedLocation;

        void Start()
        {
            locations = new List<string>()
        {
            "USA",
            "RUSSIA",
            "POLAND",
            "HUNGUARY"
        };

            PopulateList();
        }

        private void PopulateList()
        {
            // AddOptions appends after any options the dropdown already has.
            dropdown.AddOptions(locations);
        }

        /// <summary>
        /// The dropdown index is used directly into locations, so the dropdown must start with no
        /// options of its own.
        /// </summary>
        public void DropdownListIndexChanged(int index)
        {
            selectedText.text = locations[index];
            selectedLocation = locations[index];
        }
    }
}
