/*
 * Builds a starting scene and then drives the game from standard input, one command a line,
 * advancing one frame after each command. The scene is the first argument, or LoadingScene if
 * there is none. Run picks a handler from the first word. Click, Set and the type command locate
 * objects through Find and Named, which only consider active objects and also accept Unity's
 * "(Clone)" suffix. Show prints the active objects. A failing command prints its message and input
 * continues, so a script of commands runs to its end.
 */
using System;
using System.Globalization;
using System.Linq;
using DigitalRubyShared;
using ItemsScene;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Starts the game as Unity would: loads the first scene and runs frames, taking the player's
    /// clicks, taps and text as commands from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // A fixed seed makes UnityEngine.Random yield the same sequence on every run, so the
            // same input replays the same game.
            UnityEngine.Random.InitState(1);
            // Registration must come first, because Build looks up the starting scene by name
            // among the registered builders.
            Scenes.Register();
            SceneManager.Build(args.Length > 0 ? args[0] : "LoadingScene");
            // One frame runs before any input is read, so the first command acts on the scene as
            // it stands after that frame.
            Engine.Frame();
            string line;
            // Reading stops at end of input, where ReadLine returns null, or at a line that is
            // "quit" once surrounding spaces are trimmed.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine("> " + line.Trim());
                try
                {
                    // RemoveEmptyEntries lets repeated spaces count as one gap: "tap  10 20"
                    // splits into exactly three words.
                    Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e)
                {
                    // A missing argument gives an index exception and a bad number gives a format
                    // exception; both print only their message, and the frame below still runs.
                    Console.WriteLine(e.Message);
                }
                Engine.Frame();
            }
            Engine.Quit();
        }

        public static void Run(string[] words)
        {
            // The invariant culture makes "1.5" parse with a dot whatever the machine's locale.
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "show": Show(); break;
                // The optional third word is a 1-based index among same-named matches: "click Buy
                // 2" presses the second active Buy.
                case "click": Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1); break;
                // Every word after the field name is joined with single spaces, so "type Name Old
                // Joe" sets "Old Joe".
                case "type": Find<InputField>(words[1]).text = string.Join(" ", words.Skip(2)); break;
                case "set": Set(words[1], words[2]); break;
                case "tap": FingersScript.Instance.Tap(Number(1), Number(2)); break;
                case "drag": FingersScript.Instance.Drag(Number(1), Number(2), Number(3), Number(4)); break;
                case "wait": Engine.Run(Number(1)); break;
                default: throw new ArgumentException($"unknown command '{words[0]}'");
            }
        }

        /// <summary>Each active object with a text, a button, a collider or a sprite, one a line.</summary>
        public static void Show()
        {
            foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                var button = o.GetComponent<Button>();
                var text = o.GetComponent<Text>()?.text ?? o.GetComponent<TMP_Text>()?.text ?? o.GetComponent<InputField>()?.text;
                var collider = o.GetComponent<Collider2D>();
                var sprite = o.GetComponent<Image>()?.sprite ?? o.GetComponent<SpriteRenderer>()?.sprite;
                // Each object prints once, under the first kind that matches in this order, so a
                // button with a label prints as [name] and never as text.
                if (button != null)
                    Console.WriteLine($"[{o.name}]" + (button.interactable ? "" : " (off)"));
                else if (text != null)
                    Console.WriteLine($"{o.name}: {text.Replace("\n", "\\n")}");
                else if (o.GetComponent<Slider>() is Slider slider)
                    Console.WriteLine($"{o.name} = {slider.value.ToString(CultureInfo.InvariantCulture)}");
                else if (o.GetComponent<Dropdown>() is Dropdown dropdown)
                    Console.WriteLine($"{o.name} = {string.Join("|", dropdown.options)}");
                else if (collider != null)
                {
                    // Collider objects print their world position, projected through the main
                    // camera and rounded to whole screen units.
                    var p = Camera.main.WorldToScreenPoint(o.transform.position);
                    Console.WriteLine($"{o.name} @ {Mathf.RoundToInt(p.x)},{Mathf.RoundToInt(p.y)}");
                }
                else if (sprite != null)
                    Console.WriteLine($"{o.name} <{sprite.name}>");
            }
        }

        /// <summary>Clicks the Nth active button of that name, or picks that food card in its scroll view.</summary>
        public static void Click(string name, int nth = 1)
        {
            // Food cards are searched before buttons, so a card and a button sharing a name
            // resolve to the card. Picking a card fires its scroll view's selection event with
            // that card rather than any click.
            var card = Engine.Objects.Where(o => Named(o, name) && o.activeInHierarchy && o.GetComponent<FoodCard>() != null).Skip(nth - 1).FirstOrDefault();
            if (card != null)
            {
                ScrollViewOf(card).onSelectionChange.Invoke(card);
                return;
            }
            var button = Find<Button>(name, nth);
            // A disabled button throws instead of doing nothing, so Main prints why the click had
            // no effect.
            if (!button.interactable)
                throw new InvalidOperationException($"{name} is not interactable");
            button.onClick.Invoke();
        }

        private static ScrollView ScrollViewOf(GameObject o)
        {
            // The walk starts at the object itself and climbs through its parents; the nearest
            // ScrollView wins.
            for (var t = o.transform; t != null; t = t.parent)
                if (t.GetComponent<ScrollView>() is ScrollView view)
                    return view;
            throw new InvalidOperationException($"{o.name} is in no scroll view");
        }

        private static void Set(string name, string value)
        {
            // Sliders take priority: the first active object of that name that carries a Slider
            // gets the parsed float.
            var slider = Engine.Objects.Where(o => Named(o, name) && o.activeInHierarchy).Select(o => o.GetComponent<Slider>()).FirstOrDefault(s => s != null);
            if (slider != null)
            {
                slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                return;
            }
            var dropdown = Find<Dropdown>(name);
            // An integer is used as the option index; any other text goes through IndexOf on the
            // options list.
            dropdown.value = int.TryParse(value, out var index) ? index : dropdown.options.IndexOf(value);
        }

        /// <summary>
        /// nth is 1-based and counts only active objects of that name that carry T. When there is
        /// none, the exception names the type and, past the first, the number asked for.
        /// </summary>
        private static T Find<T>(string name, int nth = 1) where T : Component =>
            Engine.Objects.Where(o => Named(o, name) && o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).Skip(nth - 1).FirstOrDefault()
            ?? throw new InvalidOperationException($"no active {typeof(T).Name} named {name}" + (nth > 1 ? $" (number {nth})" : ""));

        /// <summary>
        /// Matches the exact name or the name plus "(Clone)", so "FoodCard" finds "FoodCard(Clone)"
        /// but not "FoodCard (1)".
        /// </summary>
        private static bool Named(GameObject o, string name) => o.name == name || o.name == name + "(Clone)";
    }
}
