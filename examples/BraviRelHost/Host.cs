/*
 * Runs the game from a console. Main builds the starting scene, then reads one command per line
 * and hands it to Execute until input ends or quit is typed. Execute splits the line and calls
 * Click, Type, SetToggle, Wait or Headset, or sets plugin state for headset power, Bluetooth and
 * network. Most commands end with Engine.Step, so a frame runs before the next command. Objects
 * are located by Find through the path that PathOf builds, and Show lists visible state under the
 * same paths. Failures print an error line and the loop continues.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BraviRelHost
{
    /// <summary>
    /// The start: does Unity's part. It builds the scenes, feeds the typed touches and steps the frames.
    /// </summary>
    public static class Host
    {
        public static void Start(string scene)
        {
            // Scenes.Build is registered with Engine before the first scene is built with it.
            Engine.SceneBuilder = Scenes.Build;
            Scenes.Build(scene);
            Engine.Step();
        }

        /// <summary>
        /// An object by name, or by the end of its path ("Panel/OK"); active objects first.
        /// </summary>
        public static GameObject Find(string nameOrPath)
        {
            GameObject inactive = null;
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go == null)
                {
                    continue;
                }
                string path = PathOf(go);
                // A match must end at a '/' boundary: "Panel/OK" matches "Canvas/Panel/OK" but not
                // "Canvas/XPanel/OK", whose character before the suffix is 'X'.
                if (!path.EndsWith(nameOrPath, StringComparison.Ordinal) || path.Length != nameOrPath.Length && path[path.Length - nameOrPath.Length - 1] != '/')
                {
                    continue;
                }
                // The first active match wins at once; otherwise the first inactive match in
                // AllObjects order is returned, or null if there is none.
                if (go.activeInHierarchy)
                {
                    return go;
                }
                if (inactive == null)
                {
                    inactive = go;
                }
            }
            return inactive;
        }

        public static void Click(string nameOrPath)
        {
            GameObject go = Require(nameOrPath);
            // A fresh event with no EventSystem; every down handler runs before any click handler,
            // in the order of a real press.
            PointerEventData data = new PointerEventData(null);
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
            {
                handler.OnPointerDown(data);
            }
            foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            {
                handler.OnPointerClick(data);
            }
            Engine.Step();
        }

        public static void Type(string nameOrPath, string text)
        {
            InputField field = Require(nameOrPath).GetComponent<InputField>();
            // The text is set and then onEndEdit is raised with it, so listeners see the same
            // value as if the user had finished editing.
            field.text = text;
            field.onEndEdit.Invoke(text);
            Engine.Step();
        }

        public static void SetToggle(string nameOrPath, bool isOn)
        {
            // Unity's Toggle raises onValueChanged only when isOn actually changes.
            Require(nameOrPath).GetComponent<Toggle>().isOn = isOn;
            Engine.Step();
        }

        public static void Wait(float seconds)
        {
            // Unlike the other commands, this advances a span of seconds through Engine.Run rather
            // than a single step.
            Engine.Run(seconds);
        }

        public static void Headset(int poorSignal, int attention, int meditation, int raw = 0, string eeg = "0,0,0,0,0,0,0,0")
        {
            // Values go straight to ThinkgearPlugins.SetReading; eeg defaults to eight zero
            // fields, matching the eight band names in the help text.
            com.calrano.thinkgeartest.ThinkgearPlugins.SetReading(poorSignal, attention, meditation, raw, eeg);
            Engine.Step();
        }

        /// <summary>
        /// The active objects that show something: texts, fields, toggles, buttons, images (and how full), open popups, a carousel's selected element,
        /// where scripts placed or turned things, and what can be tapped.
        /// </summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            // Formats with the invariant culture and two decimals, so (1.5, 0, -2) prints "(1.50,
            // 0.00, -2.00)" under any system locale.
            string Xyz(Vector3 v) => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z);
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go == null || !go.activeInHierarchy)
                {
                    continue;
                }
                List<string> parts = new List<string>();
                Text text = go.GetComponent<Text>();
                InputField field = go.GetComponent<InputField>();
                Toggle toggle = go.GetComponent<Toggle>();
                Button button = go.GetComponent<Button>();
                Animator animator = go.GetComponent<Animator>();
                // Line breaks in a text are written as "\n", so each object stays on one output
                // line.
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) { parts.Add("\"" + text.text.Replace("\n", "\\n") + "\""); }
                if (field != null) { parts.Add("input \"" + field.text + "\""); }
                if (toggle != null) { parts.Add(toggle.isOn ? "toggle on" : "toggle off"); }
                if (button != null) { parts.Add(button.interactable ? "button" : "button (locked)"); }
                Image image = go.GetComponent<Image>();
                if (animator != null && animator.GetBool("AniOn")) { parts.Add("popup open"); }
                if (animator != null && animator.GetBool("is_moving")) { parts.Add("moving"); }
                // Fill is shown only below 1, e.g. "image bar filled 0.25"; a full image shows
                // just its sprite name.
                if (image != null && image.enabled && image.sprite != null) { parts.Add("image " + image.sprite.name + (image.fillAmount < 1f ? " filled " + image.fillAmount.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) : "")); }
                // Rotation is added only for objects that already show something and carry a Text.
                if (parts.Count > 0 && text != null && go.transform.localEulerAngles != Vector3.zero) { parts.Add("turned " + Xyz(go.transform.localEulerAngles)); }
                MagneticScrollView.MagneticScrollRect scroll = go.GetComponent<MagneticScrollView.MagneticScrollRect>();
                if (scroll != null && go.transform.childCount > 0) { parts.Add("selected " + go.transform.GetChild(scroll.CurrentSelectedIndex).name); }
                // Position is shown only when it is non-zero and the object has a script from the
                // same assembly as GameManager.
                if (go.transform.localPosition != Vector3.zero && Array.Exists(go.GetComponents<MonoBehaviour>(), m => m.GetType().Assembly == typeof(BraviRel_Main.GameManager).Assembly)) { parts.Add("at " + Xyz(go.transform.localPosition)); }
                // "tap" marks objects with pointer handlers that are not buttons or toggles, since
                // those already list themselves.
                if (button == null && toggle == null && (go.GetComponent<IPointerClickHandler>() != null || go.GetComponent<IPointerDownHandler>() != null)) { parts.Add("tap"); }
                if (parts.Count > 0)
                {
                    // One line per object: its path, two spaces, then its parts joined by two
                    // spaces.
                    sb.Append(PathOf(go)).Append("  ").Append(string.Join("  ", parts)).Append('\n');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs one typed command; false on quit.
        /// </summary>
        public static bool Execute(string line, TextWriter output)
        {
            // At most three words, so "type Name hello world" keeps "hello world" as the text.
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            // Missing words, bad numbers and unknown objects throw inside this block and are
            // printed as "error: ..." lines, keeping the session alive.
            try
            {
                switch (words[0])
                {
                    case "click": Click(words[1]); break;
                    case "type": Type(words[1], words.Length > 2 ? words[2] : string.Empty); break;
                    // Only "on" turns the toggle on; any other word turns it off.
                    case "toggle": SetToggle(words[1], words[2] == "on"); break;
                    case "wait": Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "headset":
                        // Re-split without a limit, because a reading needs up to six words.
                        string[] values = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (values[1] == "on" || values[1] == "off")
                        {
                            com.calrano.thinkgeartest.ThinkgearPlugins.PoweredOn = values[1] == "on";
                            Engine.Step();
                            break;
                        }
                        Headset(int.Parse(values[1]), int.Parse(values[2]), int.Parse(values[3]), values.Length > 4 ? int.Parse(values[4]) : 0, values.Length > 5 ? values[5] : "0,0,0,0,0,0,0,0");
                        break;
                    case "bluetooth":
                        com.calrano.zenrorix.NativeClass.SetBluetooth(words[1] == "true", words[2] == "true");
                        Engine.Step();
                        break;
                    case "network":
                        // A missing third word counts as joined; when present, only "true" does.
                        com.calrano.zenrorix.NativeClass.SetNetwork(words[1], words.Length < 3 || words[2] == "true");
                        Engine.Step();
                        break;
                    case "show": output.Write(Show()); break;
                    case "quit": return false;
                    default: output.WriteLine("commands: click <object>, type <object> <text>, toggle <object> on|off, wait <seconds>, headset <poorSignal> <attention> <meditation> [raw] [delta,theta,lowAlpha,highAlpha,lowBeta,highBeta,lowGamma,middleGamma], headset on|off, bluetooth <available> <enabled>, network <name> true|false, show, quit"); break;
                }
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e.Message);
            }
            return true;
        }

        public static int Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "0.Title");
            Console.WriteLine("BraviRel: type a command (show, click <object>, ..., quit)");
            string line;
            // Ends at end of input or when Execute returns false for quit; the exit code is 0
            // either way.
            while ((line = Console.ReadLine()) != null)
            {
                if (!Execute(line, Console.Out))
                {
                    break;
                }
            }
            return 0;
        }

        private static GameObject Require(string nameOrPath)
        {
            GameObject go = Find(nameOrPath);
            if (go == null)
            {
                // Execute catches this exception and prints its message.
                throw new ArgumentException("no object " + nameOrPath);
            }
            return go;
        }

        private static string PathOf(GameObject go)
        {
            string path = go.name;
            // Walks up to the root: OK under Panel under Canvas gives "Canvas/Panel/OK".
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            return path;
        }
    }
}
