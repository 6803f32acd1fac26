/*
 * Serializable snapshot of the player: scalar stats and settings, per-item lists, the look and the
 * passive levels. Clothes, shelters and containers share one record type keyed by name.
 */
using System;
using System.Collections.Generic;

namespace GeneralScripts.Model.Save
{
    [Serializable]
    public class GameSaveData
    {
        public float life;
        public float musicVolume;
        public float soundsVolume;

        public int crystals;
        public int money;
        public int wholeMoney;
        public int level;
        public float adBonusTime;

        public List<ToolSaveData> tools;
        public List<FoodSavedData> food;
        public List<PassivesSaveData> clothes;
        public List<PassivesSaveData> shelters;
        public List<PassivesSaveData> containers;

        public long experience;
        public long leaveTime;

        public HoboSaveData hoboData;
        public PlayerPassivesSaveData playerPassives;

        public bool firstGame;
    }
}
