/*
 * PlayerState is the in-memory player: life, money, volumes, look, passives and item lists. Max
 * life, experience thresholds, clicker lifetime and tap difficulty are computed on each read from
 * Level and Passives, so changing those changes them at once.
 */
using System;
using System.Collections.Generic;

namespace GeneralScripts.Model
{
    public class PlayerState
    {
        public float soundVolume;
        public float musicVolume;
        public float Life { get; set; }
        /// <summary>
        /// Level 1 gives 100, and level 2 gives 105.
        /// </summary>
        public float MaxLife => 95f + 5f * Level;
        public bool FirstGame { get; set; }

        public int Money { get; set; }
        public int Crystals { get; set; }

        public HoboModel hoboModel { get; set; }

        public PlayerPassives Passives { get; set; }

        public float AdBonusTime { get; set; }

        public List<ToolGroup> ToolGroups { get; set; }
        public List<Food> CollectedFood { get; set; }

        public List<Clothes> Clothes { get; set; }
        public List<Shelter> Shelters { get; set; }
        public List<Container> Containers { get; set; }

        public Clothes selectedClothes { get; set; }

        public int Level { get; set; }
        private long currentExperience;

        public long Experience
        {
            get => currentExperience;
            set
            {
                currentExperience = value;
                // Raises Level by at most one per assignment, and only when the value is strictly
                // above the next threshold. At Level 1 (threshold 175), assigning 500 gives Level
                // 2, even though 500 also passes level 3's 400.
                if (currentExperience > RequiredExperience)
                {
                    // new level
                    Level++;
                }
            }
        }

        public long RequiredExperience => CalculateExperience(Level + 1);
        public long ExperienceForCurrentLevel => CalculateExperience(Level);

        /// <summary>
        /// Needs Passives set; with ClothLevel 0 this is just the base of 30.
        /// </summary>
        public float ClickerLifetime => HoboSystem.TapObjectStats.baseClickerLifetime +
                                        Passives.ClothLevel * GeneralScripts.Logic.ClothesLogic.ClothTimeBonusPerLevel;

        public float TapDifficulty
        {
            get
            {
                // Level 3 gives 0.6; level 4 would give 0.7 and is capped at 0.65.
                var difficulty = 0.3f + Level * 0.1f;

                if (difficulty > 0.65f)
                {
                    difficulty = 0.65f;
                }

                return difficulty;
            }
        }

        private long CalculateExperience(int level)
        {
            // Quadratic curve: level 1 needs 0, level 2 needs 175, and level 3 needs 400.
            return (long)(25.0 * Math.Pow(level, 2) + 100 * level - 125);
        }
    }
}
