/*
 * Container passive whose level is stored in the player's Passives.ContainerLevel. The current
 * container is the last acquired one within the player's level, and the displayed bonus is the
 * level itself, rising by one per upgrade.
 */
using System;
using System.Linq;
using GeneralScripts.Model;
using UnityEngine;

namespace GeneralScripts.Logic
{
	public class ContainersLogic : BasePassiveLogic, IPassiveLogic
	{
		public static float BaseDropChance = .2f;

		public static float ChanceToDropPerLevel = 0.05f;
		
		private readonly int DropLevelIncrease = 1;

		public ContainersLogic() { }

		public int DropLevel
		{
			get
			{
				return Level;
			}
		}

		public override int Level
		{
			get
			{
				return GameControlScript.Instance.Player.Passives.ContainerLevel;
			}

			protected set
			{
				GameControlScript.Instance.Player.Passives.ContainerLevel = value;
			}
		}

		public override ItemStats Current
		{
			get
			{
				PlayerState player = GameControlScript.Instance.Player;
				return player.Containers.Where(c => c.RequiredHoboLevel <= player.Level && c.Acquired).ToList().LastOrDefault();
			}
		}

		public override ItemStats Next
		{
			get
			{
				PlayerState player = GameControlScript.Instance.Player;
				// Same rule as for clothes: a null Current yields the first container, and the
				// last container has no Next.
				var currentContainerIndex = player.Containers.IndexOf(Current as Container);

				if (currentContainerIndex <= player.Containers.Count - 2)
					return player.Containers[currentContainerIndex + 1];
				else
					return null;
			}
		}

		public override string BonusDisplay
		{
			get
			{
				return DropLevel.ToString();
			}
		}

		public override string BonusIncreaseDisplay
		{
			get
			{
				return DropLevelIncrease.ToString();
			}
		}
	}
}
