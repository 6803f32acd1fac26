/*
 * Holds a fixed list of lines for the tramp character, built in Awake so that HoboTextsManager on
 * the same object can pick one in its Start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Scripts
{
    public class HoboTexts : MonoBehaviour
    {
        /// <summary>
        /// Awake replaces this list, so entries set in the Inspector are discarded.
        /// </summary>
        public List<string> hoboTexts;

        // Filled in Awake, which runs before any Start, so HoboTextsManager.Start finds the list.
        void Awake()
        {
            hoboTexts = new List<string>();
            hoboTexts.Add("Kierownikuu!");
            hoboTexts.Add("Aale ja Cie szanuje");
            hoboTexts.Add("Za 2 zł? Najeebie się jak księęciuniu!");
            hoboTexts.Add("Oszukali mnie! Banda decydentów!!");
            hoboTexts.Add("Denaturat? Tylko przez chlebek!");
            hoboTexts.Add("Bo ja Panie, to byłem elektrykiem wysokich napięć!");
            hoboTexts.Add("Panie, sikać mi się chce a nie mam czym. Dej 2 zł na piwo");
        }
    }
}
