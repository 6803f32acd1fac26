/*
 * Saves the singleton player's state as one JSON string in PlayerPrefs and restores it on load.
 * Saving copies each part of the PlayerState into a fresh GameSaveData, stamps the current time,
 * serializes it with JsonUtility and stores it under one key. Loading reverses the mapping, then
 * uses the time since that stamp to run down the ad bonus and tool cooldowns and to regenerate
 * life. When no save exists, the player gets starting values and one apple instead. Each section
 * is mapped inside its own try/catch, so a failure in one is logged and the other sections still
 * load or save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeneralScripts.Logic;
using GeneralScripts.Model;
using GeneralScripts.Model.Save;
using UnityEngine;

namespace GeneralScripts
{
	public class LoadSaveQuit : MonoBehaviour
	{
		/// <summary>
		/// PlayerPrefs key under which the whole save is stored; SaveGameData and LoadGameData must
		/// use the same key or a save will not be found.
		/// </summary>
		private readonly string saveDataKey = "gameState";

		private string gameDataFileName = "data.json";



		/// <summary>
		/// Builds the save from GameControlScript.Instance.Player; PlayerPrefs.SetString only runs
		/// if nothing before it throws, so an escaping exception leaves the previous save
		/// untouched.
		/// </summary>
		public void SaveGameData()
		{
			Debug.Log("Hobo : Saving Game");

			try
			{
				var gameData = new GameSaveData();
				var playerStateToSave = GameControlScript.Instance.Player;

				this.MapPlayerStateToGameData(playerStateToSave, gameData);

				var json = JsonUtility.ToJson(gameData);

				PlayerPrefs.SetString(saveDataKey, json);
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		public void LoadGameData()
		{
			Debug.Log("Hobo : Loading Game");

			try
			{
				// An absent key yields the empty default, which is treated below as a first run.
				var gameData = PlayerPrefs.GetString(saveDataKey, string.Empty);

				if (!string.IsNullOrEmpty(gameData))
				{
					GameSaveData gameState = JsonUtility.FromJson<GameSaveData>(gameData);
					PlayerState player = GameControlScript.Instance.Player;

					this.MapGameSaveDataToPlayerState(gameState, player);
					// Runs after the mapping because it adds to the Life that LoadBasicValues has
					// just restored.
					this.PassiveLifeRegen(gameState, player);
				}
				else
				{
					// No save exists, so the player is seeded from InitialValues instead of being
					// restored.
					var player = GameControlScript.Instance.Player;
					var firstGameValues = new InitialValues();

					player.Life = firstGameValues.life;
					player.Money = firstGameValues.playerMoney;
					player.Experience = firstGameValues.playerExperience;
					player.FirstGame = firstGameValues.FirstGame;
					player.musicVolume = firstGameValues.musicVolume;
					player.soundVolume = firstGameValues.soundsVolume;

					// New players start with a single apple in their food list.
					player.CollectedFood.Add(new Food("Apple"));
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}


		/// <summary>
		/// Adds offline regeneration of HealthRegenBonus times the seconds away, capped at MaxLife;
		/// with a bonus of 0.01 per second and one hour away, 36 life is added, and starting from
		/// 80 with a cap of 100 the result is 100.
		/// </summary>
		private void PassiveLifeRegen(GameSaveData gameData, PlayerState player)
		{
			// Recomputes the elapsed time from the same saved stamp that
			// MapGameSaveDataToPlayerState used.
			var timeDifference = this.LoadDate(gameData, GameControlScript.Instance.Player);
			var sheltersLogic = new SheltersLogic();

			float healthToRegen = sheltersLogic.HealthRegenBonus * (float)timeDifference.TotalSeconds;
			float newHealth = healthToRegen + player.Life;

			if (newHealth < player.MaxLife)
			{
				player.Life = newHealth;
			}
			else
			{
				player.Life = player.MaxLife;
			}
		}

		/// <summary>
		/// The elapsed time is computed once here and shared by the countdowns in LoadBasicValues
		/// and LoadTools.
		/// </summary>
		private void MapGameSaveDataToPlayerState(GameSaveData gameData,
			PlayerState playerState)
		{
			playerState.FirstGame = gameData.firstGame;

			var timeDifference = this.LoadDate(gameData, playerState);
			this.LoadBasicValues(gameData, playerState, timeDifference);
			this.LoadHoboModel(gameData, playerState);
			this.LoadPassives(gameData, playerState);
			this.LoadFood(gameData, playerState);
			this.LoadTools(gameData, playerState, timeDifference);
			this.LoadPlayerPassives(gameData, playerState);
		}

		/// <summary>
		/// Returns how long the game was closed, from the file-time stamp written by
		/// MapPlayerStateToGameData to now, in local time. A save without a stamp holds zero, which
		/// converts to a date before 1800, so the result falls back to zero instead of centuries; a
		/// conversion error also yields zero.
		/// </summary>
		private TimeSpan LoadDate(GameSaveData gameData, PlayerState playerState)
		{
			try
			{
				var leaveTime = DateTime.FromFileTime(gameData.leaveTime);
				var currentTime = DateTime.Now;

				if (leaveTime.Year < 1800)
				{
					leaveTime = currentTime;
				}

				return currentTime - leaveTime;
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}

			return TimeSpan.Zero;
		}

		/// <summary>
		/// Copies the scalar fields, then runs the ad bonus timer down by the time away: 300
		/// seconds saved and 120 away leave 180, while 400 away clamps it to 0.
		/// </summary>
		private void LoadBasicValues(GameSaveData gameData, PlayerState playerState, TimeSpan timeDifference)
		{
			try
			{
				playerState.Money = gameData.money;
				playerState.AdBonusTime = gameData.adBonusTime;
				playerState.Life = gameData.life;
				playerState.Experience = gameData.experience;
				playerState.Level = gameData.level;
				playerState.Crystals = gameData.crystals;
				playerState.soundVolume = gameData.soundsVolume;
				playerState.musicVolume = gameData.musicVolume;

				if (playerState.AdBonusTime <= timeDifference.TotalSeconds)
				{
					playerState.AdBonusTime = 0;
				}
				else
				{
					playerState.AdBonusTime = playerState.AdBonusTime - (float)timeDifference.TotalSeconds;
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		/// <summary>
		/// Replaces the player's HoboModel with a new one built from the saved appearance; if the
		/// save has no hoboData, the resulting exception is logged and the existing model stays.
		/// </summary>
		private void LoadHoboModel(GameSaveData gameData, PlayerState playerState)
		{
			try
			{
				var hoboData = gameData.hoboData;
				playerState.hoboModel = new HoboModel
				{
					name = hoboData.Name,
					hairColourVersion = hoboData.HairVersion,
					landscapeVersion = hoboData.LandscapeVersion,
					pantiesColourVersion = hoboData.PanteisVersion,
					socksColourVersion = hoboData.SocksVersion,
					tatooVersion = hoboData.TatooVersion,
					selectedClothes = hoboData.SelectedClothes
				};
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		/// <summary>
		/// Replaces Passives with the saved cloth, container and shelter levels, which ClothesLogic
		/// and ContainersLogic then read and write through the player.
		/// </summary>
		private void LoadPlayerPassives(GameSaveData gameData, PlayerState playerState)
		{
			try
			{
				var playerPassives = gameData.playerPassives;
				playerState.Passives = new PlayerPassives
				{
					ClothLevel = playerPassives.ClothLevel,
					ContainerLevel = playerPassives.ContainerLevel,
					ShelterLevel = playerPassives.ShelterLevel
				};
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}
		
		/// <summary>
		/// Restores owned clothes, shelters and containers by list position, not by name, so the
		/// catalogs built in PlayerLogic must keep the order they had when the save was written; a
		/// list absent from the save is skipped.
		/// </summary>
		private void LoadPassives(GameSaveData gameData, PlayerState playerState)
		{
			try
			{
				var clothesSavedData = gameData.clothes;

				if (gameData.clothes != null)
				{
					// Loops over the entries both lists hold, so a save made before an item was
					// added leaves the new ones at their defaults.
					for (int i = 0; i < Math.Min(playerState.Clothes.Count, clothesSavedData.Count); i++)
					{
						playerState.Clothes[i].Acquired = clothesSavedData[i].upgraded;
					}

					// Selects the clothes whose name matches the one saved with the hobo model;
					// with no match, selectedClothes keeps its previous value, and with duplicate
					// names the last match wins.
					foreach (var set in playerState.Clothes)
					{
						if (set.Name == gameData.hoboData.SelectedClothes)
						{
							playerState.selectedClothes = set;
						}
					}
				}

				var sheltersSavedData = gameData.shelters;

				if (gameData.shelters != null)
				{
					// Shelters and containers also restore whether they were unlocked on the
					// scene.
					for (int i = 0; i < Math.Min(playerState.Shelters.Count, sheltersSavedData.Count); i++)
					{
						playerState.Shelters[i].Acquired = gameData.shelters[i].upgraded;
						playerState.Shelters[i].CollectedOnTheScene = gameData.shelters[i].unlockOnScene;
					}
				}

				var containersSavedData = gameData.containers;

				if (gameData.containers != null)
				{
					for (int i = 0; i < Math.Min(playerState.Containers.Count, containersSavedData.Count); i++)
					{
						playerState.Containers[i].Acquired = gameData.containers[i].upgraded;
						playerState.Containers[i].CollectedOnTheScene = gameData.containers[i].unlockOnScene;
					}
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}
		
		/// <summary>
		/// Appends each saved food entry with its count to CollectedFood; entries are added to
		/// whatever the list already holds, not merged with it.
		/// </summary>
		private void LoadFood(GameSaveData gameData, PlayerState playerState)
		{
			try
			{
				var foodSavedList = gameData.food;

				if (foodSavedList != null)
				{
					foreach (var item in foodSavedList)
					{
						Food foodItem = new Food(item.foodName);
						foodItem.count = item.count;

						playerState.CollectedFood.Add(foodItem);
					}
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		/// <summary>
		/// Matches saved tools to the player's tools by name across all groups, so a tool absent
		/// from the save keeps its defaults and a saved tool that no longer exists is ignored.
		/// Remaining cooldown is run down by the time away and clamped at zero, as in
		/// LoadBasicValues.
		/// </summary>
		private void LoadTools(GameSaveData gameData, PlayerState playerState, TimeSpan timeDifference)
		{
			try
			{
				var playerTools = playerState.ToolGroups.SelectMany(tg => tg.Tools).ToList();

				foreach (var tool in playerTools)
				{
					var savedTool = gameData.tools.FirstOrDefault(t => t.toolName == tool.Name);

					if (savedTool != null)
					{
						tool.Level = savedTool.level;
						tool.Selected = savedTool.selected;
						tool.regenerationTime = savedTool.regenerationTime;


						if (tool.regenerationTime <= timeDifference.TotalSeconds)
						{
							tool.regenerationTime = 0;
						}
						else
						{
							tool.regenerationTime = savedTool.regenerationTime - (float)timeDifference.TotalSeconds;
						}
					}
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
			
		}


		/// <summary>
		/// Stamps the save with the current time as a file time so LoadDate can measure the time
		/// away, then fills each section.
		/// </summary>
		private void MapPlayerStateToGameData(PlayerState playerState, GameSaveData gameData)
		{
			gameData.leaveTime = DateTime.Now.ToFileTime();

			gameData.firstGame = playerState.FirstGame;

			this.SaveBasicValues(playerState, gameData);
			this.SaveHoboModel(playerState, gameData);
			this.SavePassives(playerState, gameData);
			this.SaveFood(playerState, gameData);
			this.SaveTools(playerState, gameData);
			this.SavePlayerPassives(playerState, gameData);
		}

		private void SaveBasicValues(PlayerState playerState, GameSaveData gameData)
		{
			try
			{
				gameData.money = playerState.Money;
				gameData.adBonusTime = playerState.AdBonusTime;
				gameData.life = playerState.Life;
				gameData.experience = playerState.Experience;
				gameData.level = playerState.Level;
				gameData.crystals = playerState.Crystals;
				gameData.soundsVolume = playerState.soundVolume;
				gameData.musicVolume = playerState.musicVolume;
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		/// <summary>
		/// Writes the name of the selected clothes into the live HoboModel as well as into the
		/// save; a null selection is stored as a null name.
		/// </summary>
		private void SaveHoboModel(PlayerState playerState, GameSaveData gameData)
		{
			try
			{
				var hoboModel = playerState.hoboModel;
				hoboModel.selectedClothes = playerState.selectedClothes?.Name;

				gameData.hoboData = new HoboSaveData
				{
					Name = hoboModel.name,
					HairVersion = hoboModel.hairColourVersion,
					LandscapeVersion = hoboModel.landscapeVersion,
					PanteisVersion = hoboModel.pantiesColourVersion,
					SocksVersion = hoboModel.socksColourVersion,
					TatooVersion = hoboModel.tatooVersion,
					SelectedClothes = hoboModel.selectedClothes
				};
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		/// <summary>
		/// Writes clothes, shelters and containers in list order, which is the position
		/// LoadPassives relies on; Name is stored but not read back when loading.
		/// </summary>
		private void SavePassives(PlayerState playerState, GameSaveData gameData)
		{
			try
			{
				gameData.clothes = new List<PassivesSaveData>();
				gameData.shelters = new List<PassivesSaveData>();
				gameData.containers = new List<PassivesSaveData>();

				foreach (var set in playerState.Clothes)
				{
					var cloth = new PassivesSaveData();
					cloth.Name = set.Name;
					cloth.upgraded = set.Acquired;

					gameData.clothes.Add(cloth);
				}

				foreach (var set in playerState.Shelters)
				{
					var shelter = new PassivesSaveData();
					shelter.Name = set.Name;
					shelter.upgraded = set.Acquired;
					shelter.unlockOnScene = set.CollectedOnTheScene;

					gameData.shelters.Add(shelter);
				}

				foreach (var set in playerState.Containers)
				{
					var container = new PassivesSaveData();
					container.Name = set.Name;
					container.upgraded = set.Acquired;
					container.unlockOnScene = set.CollectedOnTheScene;

					gameData.containers.Add(container);
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		private void SavePlayerPassives(PlayerState playerState, GameSaveData gameData)
		{
			try
			{
				gameData.playerPassives = new PlayerPassivesSaveData();
				gameData.playerPassives.ClothLevel = playerState.Passives.ClothLevel;
				gameData.playerPassives.ContainerLevel = playerState.Passives.ContainerLevel;
				gameData.playerPassives.ShelterLevel = playerState.Passives.ShelterLevel;
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		private void SaveFood(PlayerState playerState, GameSaveData gameData)
		{
			try
			{
				var foodList = playerState.CollectedFood;
				gameData.food = new List<FoodSavedData>();

				foreach (var food in foodList)
				{
					var foodToSave = new FoodSavedData();
					foodToSave.foodName = food.name;
					foodToSave.count = food.count;
					gameData.food.Add(foodToSave);
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		/// <summary>
		/// Flattens all tool groups into one list; LoadTools finds entries by toolName, so group
		/// membership is not kept.
		/// </summary>
		private void SaveTools(PlayerState playerState, GameSaveData gameData)
		{
			try
			{
				gameData.tools = new List<ToolSaveData>();

				foreach (var group in playerState.ToolGroups)
				{
					for (int i = 0; i < group.Tools.Count; i++)
					{
						var tool = new ToolSaveData();

						tool.toolName = group.Tools[i].Name;
						tool.level = group.Tools[i].Level;
						tool.selected = group.Tools[i].Selected;
						tool.regenerationTime = group.Tools[i].regenerationTime;

						gameData.tools.Add(tool);
					}
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
			
		}
	}
}
