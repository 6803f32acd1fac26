/*
 * Base class for passive upgrades. Subclasses supply the level and the catalog entries around it,
 * and this class turns them into a progress fraction and a paid upgrade step.
 */
using System;
using GeneralScripts.Model;

namespace GeneralScripts.Logic
{
	public abstract class BasePassiveLogic : IPassiveLogic
	{
		public abstract int Level { get; protected set; }
		public abstract ItemStats Current { get; }
		public abstract ItemStats Next { get; }
		public abstract string BonusDisplay { get; }
		public abstract string BonusIncreaseDisplay { get; }

		protected BasePassiveLogic()
		{
		}

		/// <summary>
		/// Gives the fraction of the way from Current's required passive level to Next's; at level
		/// 7 between 3 and 15 it is 4/12, about 0.33, and with no Next it reports 1.
		/// </summary>
		public float Progress
		{
			get
			{
				if (Next != null)
				{
					int levelProgress = Level - Current.RequiredPassiveLevel;
					int levelSpan = Next.RequiredPassiveLevel - Current.RequiredPassiveLevel;

					return (float)levelProgress / levelSpan;
				}
				else
				{
					return 1f;
				}
			}
		}

		/// <summary>
		/// Quadratic cost truncated to int: level 1 costs 14, level 5 costs 24 and level 10 costs
		/// 42.
		/// </summary>
		public int GetUpgradeCost(int level)
		{
			return (int)(0.1 * Math.Pow(level, 2) + 2 * level + 12);
		}

		/// <summary>
		/// Charges the cost of the next level and raises Level only if the player can pay;
		/// otherwise nothing changes.
		/// </summary>
		public bool UpgradeItem()
		{
			PlayerState player = GameControlScript.Instance.Player;
			var cost = GetUpgradeCost(Level + 1);

			if (player.Money >= cost)
			{
				player.Money -= cost;
				++Level;

				return true;
			}

			return false;
		}
	}
}
