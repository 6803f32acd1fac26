/*
 * Builds a fresh PlayerState with fixed catalogs: one tool group of three tools, eight clothes
 * sets, twelve shelters and fourteen containers, plus empty food, model and passives. Only the
 * first entry of each catalog starts acquired. Catalog order matters elsewhere, because the loader
 * restores ownership by position and the passive logic treats the last acquired entry within reach
 * as current. New entries should therefore be appended, not inserted or reordered.
 * HandleTimeChange counts the tools' cooldowns down by one step per call.
 */
using System.Collections.Generic;
using GeneralScripts.Model;
using Assets.Scripts.GeneralScripts.Model;
using System.Linq;

namespace GeneralScripts.Logic
{
	public class PlayerLogic
	{
		public PlayerLogic() { }

		/// <summary>
		/// Creates every collection that LoadSaveQuit and the passive logic write into or index, so
		/// none of them is null on a new player.
		/// </summary>
		public PlayerState CreateNewPlayer()
		{
			var player = new PlayerState();
			this.CreatePlayerTools(player);
			this.PrepareHoboClothes(player);
			this.PrepareShelters(player);
			this.PrepareContainers(player);
			player.CollectedFood = new List<Food>();
			player.hoboModel = new HoboModel();
			player.Passives = new PlayerPassives();

			return player;
		}

		private void CreatePlayerTools(PlayerState player)
		{
			player.ToolGroups = new List<ToolGroup>();
			player.ToolGroups.Add(this.PrepareTools());
		}

		/// <summary>
		/// All three tools start selected at level 1; RequiredLevel and regenerationBaseTime rise
		/// with each stage, from 4 and 120 up to 15 and 200.
		/// </summary>
		private ToolGroup PrepareTools()
		{
			var toolGroup = new ToolGroup
			{
				Tools = new List<Tool>
				{
					new Tool()
					{
						ToolType = ToolType.Coffee,
						effect = HoboTools.Slow,
						Level = 1,
						Stage = ToolStage.Brown,
						RequiredLevel = 4,
						LifeTime = 5f,
						regenerationBaseTime = 120,
						Selected = true
					},
					new Tool()
					{
						ToolType = ToolType.Board,
						effect = HoboTools.Board,
						Level = 1,
						Stage = ToolStage.Silver,
						RequiredLevel = 8,
						LifeTime = 5f,
						regenerationBaseTime = 150,
						Selected = true
					},
					new Tool()
					{
						ToolType = ToolType.Spray,
						effect = HoboTools.Clean,
						Level = 1,
						Stage = ToolStage.Gold,
						RequiredLevel = 15,
						LifeTime = 5f,
						regenerationBaseTime = 200,
						Selected = true
					}
				}
			};

			return toolGroup;
		}
		/// <summary>
		/// RequiredPassiveLevel values are the bounds that BasePassiveLogic.Progress interpolates
		/// between; with set7 current and lastSet next, level 70 gives (70-60)/(10000-60), about
		/// 0.001.
		/// </summary>
		private void PrepareHoboClothes(PlayerState player)
		{
			player.Clothes = new List<Clothes>();

			var clothes = player.Clothes;
			// Only the first set is owned from the start; the others default to not acquired.
			var SetOfClothes1 = new Clothes()
			{
				Name = "set1",
				RequiredHoboLevel = 0,
				RequiredPassiveLevel = 0,
				Acquired = true
			};

			var SetOfClothes2 = new Clothes()
			{
				Name = "set2",
				RequiredHoboLevel = 2,
				RequiredPassiveLevel = 3			
			};

			var SetOfClothes3 = new Clothes()
			{
				Name = "set3",
				RequiredHoboLevel = 10,
				RequiredPassiveLevel = 15
			};

			var SetOfClothes4 = new Clothes()
			{
				Name = "set4",
				RequiredHoboLevel = 16,
				RequiredPassiveLevel = 25
			};

			var SetOfClothes5 = new Clothes()
			{
				Name = "set5",
				RequiredHoboLevel = 25,
				RequiredPassiveLevel = 37
			};

			var SetOfClothes6 = new Clothes()
			{
				Name = "set6",
				RequiredHoboLevel = 32,
				RequiredPassiveLevel = 50
			};

			var SetOfClothes7 = new Clothes()
			{
				Name = "set7",
				RequiredHoboLevel = 40,
				RequiredPassiveLevel = 60
			};

			var SetOfClothes8 = new Clothes()
			{
				Name = "lastSet",
				RequiredHoboLevel = 26,
				RequiredPassiveLevel = 10000
			};

			clothes.Add(SetOfClothes1);
			clothes.Add(SetOfClothes2);
			clothes.Add(SetOfClothes3);
			clothes.Add(SetOfClothes4);
			clothes.Add(SetOfClothes5);
			clothes.Add(SetOfClothes6);
			clothes.Add(SetOfClothes7);
			clothes.Add(SetOfClothes8);
		}

		/// <summary>
		/// Shelters follow the same pattern: the first is owned and the rest unlock in list order,
		/// ending with an entry whose requirement is 10000.
		/// </summary>
		private void PrepareShelters(PlayerState player)
		{
			player.Shelters = new List<Shelter>();

			var shelters = player.Shelters;
			var Shelter1 = new Shelter()
			{
				Name = "fence",
				RequiredHoboLevel = 0,
				RequiredPassiveLevel = 0,
				Acquired = true
			};

			var Shelter2 = new Shelter()
			{
				Name = "flowerpot1",
				RequiredHoboLevel = 4,
				RequiredPassiveLevel = 5
			};

			var Shelter3 = new Shelter()
			{
				Name = "window",
				RequiredHoboLevel = 8,
				RequiredPassiveLevel = 10
			};

			var Shelter4 = new Shelter()
			{
				Name = "antenna1",
				RequiredHoboLevel = 13,
				RequiredPassiveLevel = 15
			};

			var Shelter5 = new Shelter()
			{
				Name = "stairs",
				RequiredHoboLevel = 17,
				RequiredPassiveLevel = 22
			};

			var Shelter6 = new Shelter()
			{
				Name = "flowerpot2",
				RequiredHoboLevel = 21,
				RequiredPassiveLevel = 28
			};

			var Shelter7 = new Shelter()
			{
				Name = "antenna2",
				RequiredHoboLevel = 27,
				RequiredPassiveLevel = 34
			};

			var Shelter8 = new Shelter()
			{
				Name = "doors",
				RequiredHoboLevel = 35,
				RequiredPassiveLevel = 42
			};

			var Shelter9 = new Shelter()
			{
				Name = "shower",
				RequiredHoboLevel = 41,
				RequiredPassiveLevel = 50
			};

			var Shelter10 = new Shelter()
			{
				Name = "antenna3",
				RequiredHoboLevel = 48,
				RequiredPassiveLevel = 58
			};

			var Shelter11 = new Shelter()
			{
				Name = "billboard",
				RequiredHoboLevel = 53,
				RequiredPassiveLevel = 65
			};

			var Shelter12 = new Shelter()
			{
				Name = "lastShelter",
				RequiredHoboLevel = 54,
				RequiredPassiveLevel = 10000
			};

			shelters.Add(Shelter1);
			shelters.Add(Shelter2);
			shelters.Add(Shelter3);
			shelters.Add(Shelter4);
			shelters.Add(Shelter5);
			shelters.Add(Shelter6);
			shelters.Add(Shelter7);
			shelters.Add(Shelter8);
			shelters.Add(Shelter9);
			shelters.Add(Shelter10);
			shelters.Add(Shelter11);
			shelters.Add(Shelter12);
		}

		/// <summary>
		/// ContainersLogic takes the last acquired entry within the player's level, so the
		/// positions here decide which container counts as current.
		/// </summary>
		private void PrepareContainers(PlayerState player)
		{
			player.Containers = new List<Container>();
			var containers = player.Containers;

			var Container1 = new Container()
			{
				Name = "laundry_rope1",
				RequiredHoboLevel = 0,
				RequiredPassiveLevel = 0,
				Acquired = true

			};

			var Container2 = new Container()
			{
				Name = "trash_can",
				RequiredHoboLevel = 5,
				RequiredPassiveLevel = 4
			};

			var Container3 = new Container()
			{
				Name = "table1",
				RequiredHoboLevel = 7,
				RequiredPassiveLevel = 10

			};

			var Container4 = new Container()
			{
				Name = "lamps",
				RequiredHoboLevel = 11,
				RequiredPassiveLevel = 15

			};

			var Container5 = new Container()
			{
				Name = "laundry_rope2",
				RequiredHoboLevel = 15,
				RequiredPassiveLevel = 20

			};

			var Container6 = new Container()
			{
				Name = "chair1",
				RequiredHoboLevel = 19,
				RequiredPassiveLevel = 25

			};

			var Container7 = new Container()
			{
				Name = "table2",
				RequiredHoboLevel = 23,
				RequiredPassiveLevel = 30

			};

			var Container8 = new Container()
			{
				Name = "carpet",
				RequiredHoboLevel = 28,
				RequiredPassiveLevel = 35
			};

			var Container9 = new Container()
			{
				Name = "chair2",
				RequiredHoboLevel = 31,
				RequiredPassiveLevel = 40
			};

			var Container10 = new Container()
			{
				Name = "ducks",
				RequiredHoboLevel = 36,
				RequiredPassiveLevel = 45
			};

			var Container11 = new Container()
			{
				Name = "fridge",
				RequiredHoboLevel = 42,
				RequiredPassiveLevel = 50
			};

			var Container12 = new Container()
			{
				Name = "grill",
				RequiredHoboLevel = 51,
				RequiredPassiveLevel = 55
			};

			var Container13 = new Container()
			{
				Name = "television",
				RequiredHoboLevel = 55,
				RequiredPassiveLevel = 60
			};

			var Container14 = new Container()
			{
				Name = "lastContainer",
				RequiredHoboLevel = 34,
				RequiredPassiveLevel = 1000
			};

			containers.Add(Container1);
			containers.Add(Container2);
			containers.Add(Container3);
			containers.Add(Container4);
			containers.Add(Container5);
			containers.Add(Container6);
			containers.Add(Container7);
			containers.Add(Container8);
			containers.Add(Container9);
			containers.Add(Container10);
			containers.Add(Container11);
			containers.Add(Container12);
			containers.Add(Container13);
			containers.Add(Container14);
		}

		/// <summary>
		/// Counts every tool's cooldown down by one per call and pins it at zero; a remainder of
		/// 0.5 drops to -0.5, then to 0 on the following call.
		/// </summary>
		public void HandleTimeChange(PlayerState player)
		{
			foreach (var toolGroup in player.ToolGroups)
			{
				var toolCount = toolGroup.Tools.Count();

				for (int i = 0; i < toolCount; ++i)
				{
					if (toolGroup.Tools[i].regenerationTime > 0)
					{
						toolGroup.Tools[i].regenerationTime--;
					}
					else
					{
						toolGroup.Tools[i].regenerationTime = 0;
					}
				}
			}
		}
	}
}
