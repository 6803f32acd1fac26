/*
 * Computes the shelter passive's health regeneration bonus and picks the player's current and next
 * shelter from the player's shelter list. The level is stored on the player's passives, so reads
 * and writes go through GameControlScript.Instance.Player. The regeneration per level scales with
 * the player's MaxLife at the moment it is read.
 */
using System.Linq;

namespace GeneralScripts.Logic
{
  public class SheltersLogic : BasePassiveLogic, IPassiveLogic
  {
    public static float ShelterLifeRegenPerLevel = 0.5f;
    
    /// <summary>
    /// Read from the current MaxLife each time it is used. MaxLife 2000 gives 0.5 per level.
    /// </summary>
    private float HealthRegenIncrease => ShelterLifeRegenPerLevel / 2000 * GameControlScript.Instance.Player.MaxLife;

    public float HealthRegenBonus
    {
      get
      {
        // Level 0 already grants one increment: at MaxLife 2000, level 3 gives 3 * 0.5 + 0.5 = 2.
        return (Level * HealthRegenIncrease) + HealthRegenIncrease;
      }
    }

    public override int Level
    {
      get
      {
        return GameControlScript.Instance.Player.Passives.ShelterLevel;
      }

      protected set
      {
        GameControlScript.Instance.Player.Passives.ShelterLevel = value;
      }
    }

    public override ItemStats Current
    {
      get
      {
        var player = GameControlScript.Instance.Player;
        // Takes the last acquired shelter whose required level the player meets, so list order
        // decides which is current; null when none qualifies.
        return player.Shelters.Where(c => c.RequiredHoboLevel <= player.Level && c.Acquired).ToList().LastOrDefault();
      }
    }

    public override ItemStats Next
    {
      get
      {
        var player = GameControlScript.Instance.Player;
        var currentShelter = Current as Shelter;
        var currentIndex = player.Shelters.IndexOf(currentShelter);

        // Returns an entry only when one follows the current index; with no current shelter
        // IndexOf gives -1, so the first shelter is returned.
        if (currentIndex + 2 <= player.Shelters.Count)
        {
          return player.Shelters[currentIndex + 1];
        }

        return null;
      }
    }
    
    public override string BonusDisplay
    {
      get
      {
        // Rounded to three decimals for display.
        return System.Math.Round(HealthRegenBonus, 3).ToString();
      }
    }

    public override string BonusIncreaseDisplay
    {
      get
      {
        return System.Math.Round(HealthRegenIncrease, 3).ToString();
      }
    }
  }
}
