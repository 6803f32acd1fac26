/*
 * Exercises the screen-fitting components, the explosion and collision helpers, and several small
 * utilities. Each test starts fresh from LoadingScene and then builds its own GameObjects. The
 * fitting test stacks every sizing component on one GameObject, runs a single frame, and reads
 * back the sizes the components wrote. The other tests drive physics through frames and check a
 * floating tap popup, a spray stage, the benchmark spawners, dictionary serialization and the
 * SafeOperations helpers.
 */
using System.Linq;
using GeneralScripts;
using GeneralScripts.Model;
using HoboSceneScripts.ItemsPanel;
using MagneticScrollView;
using TapSceneScripts;
using TapSceneScripts.Tools;
using TapSceneScripts.UI;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Screen fitting and the small parts.
    /// </summary>
    public class PartsTests
    {
        /// <summary>
        /// Counts every 2D collision its GameObject receives, so a test can tell whether contacts
        /// were ignored.
        /// </summary>
        private class Hits : MonoBehaviour
        {
            public int count;
            private void OnCollisionEnter2D(Collision2D collision) => count++;
        }

        [Fact]
        public void SizingScalingAndCanvasFitTheScreen()
        {
            Game.Start("LoadingScene");
            var ui = new GameObject("Ui", typeof(RectTransform));
            ui.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 120);
            var text = ui.AddComponent<Text>();
            ui.AddComponent<LayoutElement>();
            ui.AddComponent<GridLayoutGroup>();
            ui.AddComponent<Canvas>();
            var button = ui.AddComponent<Button>();
            // The font script gets the Text, and the button sizer gets a second button whose
            // LayoutElement starts at preferredHeight 90, so the later value of 260 proves it was
            // overwritten.
            ui.AddComponent<FontAdjustmentScript>().myText = text;
            var sized = new GameObject("Sized").AddComponent<LayoutElement>();
            sized.preferredHeight = 90;
            ui.AddComponent<ButtonSizeController>().myButton = sized.gameObject.AddComponent<Button>();
            ui.AddComponent<ButtonSizeAlligement>().itemButton = button;
            ui.AddComponent<ScalingGridLayout>();
            ui.AddComponent<SetUpCanvas>();
            // One frame runs each component's start-up code, and after it all the sizes below are
            // already set.
            Engine.Frame();

            Assert.Equal(100, text.fontSize);
            Assert.Equal(260, ui.GetComponent<LayoutElement>().preferredHeight);
            Assert.Equal(1000, ui.GetComponent<LayoutElement>().preferredWidth);
            Assert.Equal(260, sized.preferredHeight);
            Assert.Equal(300, ui.GetComponent<GridLayoutGroup>().cellSize.y);
            Assert.Equal(RenderMode.ScreenSpaceCamera, ui.GetComponent<Canvas>().renderMode);
            // For these arguments the 300 by 120 sizeDelta comes back halved, as 150 by 60.
            var size = new ObjectSizeScaler().ScaleRectTransform(text, 0, 0, 3840);
            Assert.Equal(new Vector2(150, 60), size);
        }

        [Fact]
        public void ExplosionPushesAwayAndCollisionsAreIgnoredAfterTheFirstContact()
        {
            Game.Start("LoadingScene");
            var body = new GameObject("Body").AddComponent<Rigidbody2D>();
            body.transform.position = new Vector3(1, 0);
            // The body sits 1 unit from the origin, inside the radius of 2, and a push of 10
            // leaves it moving at 5 along x.
            ExplosionForce2D.AddExplosionForce(body, 10, Vector3.zero, 2);
            Assert.Equal(5, body.velocity.x, 3);

            var net = new GameObject("Net");
            net.AddComponent<BoxCollider2D>();
            net.AddComponent<IgnoreCollisionScript>();
            // With zero gravity the tagged bottle stays at the origin, so on the first frame its
            // collider overlaps the net's.
            var bottle = new GameObject("Bottle") { tag = "bottle" };
            bottle.AddComponent<BoxCollider2D>();
            bottle.AddComponent<Rigidbody2D>().gravityScale = 0;
            var hits = bottle.AddComponent<Hits>();
            Engine.Frame();
            // Moving away and back gives the bottle a second chance to touch the net; a count
            // still at 1 shows later contacts are ignored.
            bottle.transform.position = new Vector3(5, 0);
            Engine.Frame();
            bottle.transform.position = Vector3.zero;
            Engine.Frame();
            Assert.Equal(1, hits.count);
        }

        [Fact]
        public void TapTextSprayStageBenchmarkDictionaryAndSafeOperations()
        {
            Game.Start("LoadingScene");
            var popup = new GameObject("Popup");
            popup.AddComponent<Text>();
            var tapText = popup.AddComponent<TapText>();
            tapText.tapValue = 5;
            // The popup shows the value with a leading plus sign and removes itself within two
            // frames.
            tapText.DisplayText();
            Assert.Equal("+5", popup.GetComponent<Text>().text);
            Engine.Frame();
            Engine.Frame();
            Assert.Null(Game.Find("Popup"));

            // A silver-stage spray leaves a Rake clone 5 units below the origin.
            new SprayTool(new Tool { Stage = ToolStage.Silver }).Use();
            Assert.Equal(-5, Game.Find("Prefabs/Rake(Clone)").transform.position.y, 3);

            // Both benchmarks spawn on the first frame: the scene then holds 12 TextMeshPro
            // objects reading "@" and 2 TextMesh objects, and the TextMesh objects share the given
            // font's material.
            new GameObject("Bench").AddComponent<Benchmark03>();
            var font = new Font();
            var legacy = new GameObject("Legacy").AddComponent<Benchmark03>();
            legacy.SpawnType = 1;
            legacy.NumberOfNPC = 2;
            legacy.TheFont = font;
            Engine.Frame();
            Assert.Equal(12, Engine.Objects.Count(o => o.GetComponent<TextMeshPro>()?.text == "@"));
            var meshes = Engine.Objects.Select(o => o.GetComponent<TextMesh>()).Where(m => m != null).ToList();
            Assert.Equal(2, meshes.Count);
            Assert.Same(font.material, meshes[0].GetComponent<Renderer>().sharedMaterial);

            var dictionary = new SerializableDictionary<string, int> { ["bottle"] = 5, ["can"] = 2 };
            // Through JsonUtility the dictionary's JSON carries an m_keys field, and reading it
            // back restores the entries.
            var json = JsonUtility.ToJson(dictionary);
            Assert.Contains("m_keys", json);
            var back = JsonUtility.FromJson<SerializableDictionary<string, int>>(json);
            Assert.Equal(2, back["can"]);

            // NewGameObject takes either component types to add or a parent transform; Instantiate
            // copies the child under the given parent together with its Text component.
            var parent = SafeOperations.NewGameObject("Parent", typeof(BoxCollider2D));
            Assert.NotNull(parent.GetComponent<BoxCollider2D>());
            var child = SafeOperations.NewGameObject("Child", parent.transform);
            child.SafeAddComponent<Text>();
            var copy = SafeOperations.Instantiate(child, parent.transform);
            Assert.Same(parent.transform, copy.transform.parent);
            Assert.NotNull(copy.GetComponent<Text>());
        }
    }
}
