/*
 * Tracks a tap combo as a multiplier, CurrentCombo, that starts at 1, plus a progress count shown
 * as a row of slice objects. HandleTapCombo advances the state on a good tap, resets it on a bad
 * one, and returns the multiplier. Update takes one slice away every second, and when progress
 * falls below zero it lowers the multiplier. Both paths redraw through InvalidateComboProgress,
 * which rewrites the text and slice visibility, while Update also shows the icon frame only above
 * combo 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class responsible for combo progress display
/// </summary>
public class ComboBarScript : MonoBehaviour
{
    /// <summary>
    /// Seconds between decay steps. HandleTapCombo never resets comboDismissTime, so decay keeps a
    /// steady one-second rhythm whatever the tapping.
    /// </summary>
    private readonly float dismissRequiredTime = 1f;

    public List<GameObject> comboSlices;
    public Text comboText;
    public GameObject comboIconFrame;

    public int CurrentCombo { get; private set; } = 1;

    private int comboProgress = 0;
    private float comboDismissTime = 0;

    void Start()
    {
        foreach (GameObject barSlice in comboSlices)
        {
            barSlice.SetActive(false);
        }
    }

    void Update()
    {
        comboDismissTime += Time.deltaTime;
        if (comboDismissTime >= dismissRequiredTime)
        {
            comboDismissTime = 0;
            // The floor state, combo 1 with progress 0, does not decay any further.
            if (comboProgress > 0 || CurrentCombo > 1)
            {
                comboProgress--;
                if (comboProgress < 0)
                {
                    CurrentCombo--;
                    // An underflow borrows a full bar from the multiplier: progress refills to the
                    // last slice index.
                    comboProgress = comboSlices.Count - 1;
                }
                if (CurrentCombo < 1)
                {
                    CurrentCombo = 1;
                }
                InvalidateComboProgress();
            }
        }

        comboIconFrame.SetActive(CurrentCombo > 1);
    }

    /// <summary>
    /// Increases combo progress slices and calculates increased combo value
    /// </summary>
    /// <param name="positive">positive combo increase or break</param>
    public int HandleTapCombo(bool positive)
    {
        if (!positive)
        {
            comboProgress = 0;
            CurrentCombo = 1;
        }
        else
        {
            // The gain per tap shrinks as the multiplier grows but never drops below 1: combo 1
            // adds 7 slices, and combo 7 or higher adds 1. With 10 slices, progress 5 at combo 1
            // becomes 12, wraps to 2, and the combo rises to 2.
            int slicesToIncrease = 8 - CurrentCombo;
            if (slicesToIncrease < 1)
            {
                slicesToIncrease = 1;
            }
            comboProgress += slicesToIncrease;
            if (comboProgress >= comboSlices.Count)
            {
                comboProgress -= comboSlices.Count;
                CurrentCombo++;
            }
        }
        InvalidateComboProgress();
        return CurrentCombo;
    }

    /// <summary>
    /// Displays proper combo bar and infos
    /// </summary>
    private void InvalidateComboProgress()
    {
        comboText.text = string.Format("{0}", CurrentCombo);
        for (int i = 0; i < comboSlices.Count; i++)
        {
            // Slice i lights for every i up to comboProgress inclusive, so progress 0 still lights
            // the first slice once a redraw has run.
            comboSlices[i].SetActive(i <= comboProgress);
        }
    }
}
