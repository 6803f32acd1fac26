/*
 * Clothes passive whose level is stored in the player's Passives.ClothLevel, so every instance
 * shares it. The current item is the last acquired clothes set the player's level allows, and the
 * tap time grows with the level.
 */
using System;
using System.Linq;
using GeneralScripts.Model;

namespace GeneralScripts.Logic
{
	public class ClothesLogic : BasePassiveLogic, IPassiveLogic
	{
		public static float BaseClothTime = 20f;

		public static float ClothTimeBonusPerLevel = 1f;

		private readonly float HealthIncrease = 1f;

		public ClothesLogic() { }

		public float HealthBonus
		{
			get
			{
				return Level * HealthIncrease;
			}
		}

		public override int Level
		{
			get
			{
				return GameControlScript.Instance.Player.Passives.ClothLevel;
			}

			protected set
			{
				GameControlScript.Instance.Player.Passives.ClothLevel = value;
			}
		}

		public override ItemStats Current
		{
			get
			{
				PlayerState player = GameControlScript.Instance.Player;
				// Relies on list order: the last matching entry is treated as the current one.
				return player.Clothes.Where(c => c.RequiredHoboLevel <= player.Level && c.Acquired).LastOrDefault();
			}
		}

		public override ItemStats Next
		{
			get
			{
				PlayerState player = GameControlScript.Instance.Player;
				// If Current is null, IndexOf gives -1 and Next becomes the first set; when
				// Current is the last set, Next is null.
				var currentClothesIndex = player.Clothes.IndexOf(Current as Clothes);

				if (currentClothesIndex <= player.Clothes.Count - 2)
					return player.Clothes[currentClothesIndex + 1];
				else
					return null;
			}
		}

		public override string BonusDisplay
		{
			get
			{
				return GetTapTime(GameControlScript.Instance.Player).ToString();
			}
		}

		public override string BonusIncreaseDisplay
		{
			get
			{
				return HealthIncrease.ToString();
			}
		}

		/// <summary>
		/// Tap time is 20 plus one per cloth level, so level 5 gives 25.
		/// </summary>
		public float GetTapTime(PlayerState player)
		{
			return BaseClothTime + player.Passives.ClothLevel * ClothTimeBonusPerLevel;
		}
	}
}
