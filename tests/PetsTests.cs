/*
 * Places pet and helper tool scripts into a running TapScene and checks, over frames and seconds,
 * what each one collects or changes. Place builds a bare GameObject named after the script type,
 * so later lookups by that name find it. It also gives the object a BoxCollider2D and sets
 * ToolLevel to 1 on every script.
 */
using TapSceneScripts;
using TapSceneScripts.Logic;
using TapSceneScripts.Tools;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Pets and the other tools, placed in a round.
    /// </summary>
    public class PetsTests
    {
        private static T Place<T>(Vector3 at) where T : BaseToolScript
        {
            var pet = new GameObject(typeof(T).Name);
            pet.transform.position = at;
            pet.AddComponent<BoxCollider2D>();
            var script = pet.AddComponent<T>();
            script.ToolLevel = 1;
            return script;
        }

        [Fact]
        public void CatPigeonAndVacuumCollectWhatTheyTouch()
        {
            Game.Returning("TapScene");
            var score = Game.Find("TapController").GetComponent<ScoreLogic>();
            var apple = Game.Drop("Apple");
            // Although placed away from the origin, the cat takes the apple within two frames, and
            // it becomes the round's only collected food.
            Place<CatToolScript>(new Vector3(3, 3));
            Engine.Frame();
            Engine.Frame();
            Assert.False(apple.activeSelf);
            Assert.Equal("Apple", Assert.Single(score.CollectedFoodList).name);

            var bottle = Game.Drop("Bottle");
            // The pigeon collects the bottle, worth 5 points, and is then destroyed so it cannot
            // take the trash meant for the vacuum.
            var pigeon = Place<PigeonToolScript>(Vector3.zero);
            Engine.Frame();
            Engine.Frame();
            Assert.False(bottle.activeSelf);
            Assert.Equal(5, score.score);
            Object.Destroy(pigeon.gameObject);
            Engine.Frame();

            var vacuum = Place<VacuumToolScript>(Vector3.zero);
            // The nozzle sits one unit below the vacuum, and the trash starts half a unit above
            // it.
            vacuum.endingPoint = new GameObject("Nozzle");
            vacuum.endingPoint.transform.position = new Vector3(0, -1);
            var trash = Game.Drop("Trash");
            trash.transform.position = new Vector3(0, 0.5f);
            Engine.Frame();
            Engine.Frame();
            // After two frames the trash is still active but has been drawn downward; within one
            // more second it is taken.
            Assert.True(trash.activeSelf);
            Assert.True(trash.transform.position.y < 0.5f);
            Engine.Run(1);
            Assert.False(trash.activeSelf);
        }

        [Fact]
        public void DogRakeDrinkAndTabsMoveOrSlowForTheirLifetime()
        {
            Game.Returning("TapScene");
            var generator = Game.Find("TapController").GetComponent<TapItemsGenerator>();
            // The tail tag marks the object whose rotation is checked later.
            var tail = new GameObject("Tail") { tag = "tail" };
            tail.AddComponent<BoxCollider2D>();
            Place<DogToolScript>(Vector3.zero);
            var rake = Place<RakeToolScript>(Vector3.zero);
            rake.rakeTeeth = new GameObject("Teeth");
            rake.rakeTeeth.transform.SetParent(rake.transform);
            rake.rakeTeeth.AddComponent<BoxCollider2D>();
            // The energy drink alone sets the generator's slow multiplier to 0.5, and adding tabs
            // lowers it to 0.4.
            Place<EnergyDrinkToolScript>(Vector3.zero);
            Engine.Frame();
            Assert.Equal(0.5f, generator.SlowMultiplier);
            Place<TabsToolScript>(Vector3.zero);
            Engine.Frame();
            Assert.Equal(0.4f, generator.SlowMultiplier);

            // Half a second in, the tail has turned to between 290 and 305 degrees, and the rake
            // has dropped to between -3.8 and -3.5.
            Engine.Run(0.5f);
            Assert.InRange(tail.transform.rotation.eulerAngles.z, 290, 305);
            Assert.InRange(rake.transform.position.y, -5 + 1.2f, -5 + 1.5f);

            // Six seconds later the multiplier is back at 1, the drink and the rake have removed
            // themselves, and the dog stays.
            Engine.Run(6);
            Assert.Equal(1, generator.SlowMultiplier);
            Assert.Null(Game.Find("EnergyDrinkToolScript"));
            Assert.Null(Game.Find("RakeToolScript"));
            Assert.NotNull(Game.Find("DogToolScript"));
        }
    }
}
