// Plays the part of the player's hands and eyes on the phone: typed commands that click, type into an input field,
// press a button whose binding stood in a missing prefab (only those listed in settings.json "buttonBindings"), press
// the back key, let time pass, and look at the screen and the saved values. The game only moves on while time passes
// (wait, frames, key).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        public const string Help =
            "commands: click NAME|PATH · press Type.Method [args] · type NAME|PATH TEXT · wait SECONDS · frames N · key KEYCODE · screen · prefs [KEY] · quit";

        /// <summary> Runs one command line; false once the game is over (quit, or the game asked to exit). </summary>
        public static bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            Console.WriteLine("> " + line);
            string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                Do(parts[0].ToLowerInvariant(), arg);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                // A mistyped command (the game's own exceptions are caught where they happen).
                Console.WriteLine("[host] " + e.Message + "; " + Help);
            }
            if (EngineHost.QuitRequested)
            {
                Console.WriteLine("[host] the game has quit");
                return false;
            }
            return true;
        }

        static void Do(string command, string arg)
        {
            switch (command)
            {
                case "click":
                    Click(arg);
                    break;
                case "press":
                    Press(arg);
                    break;
                case "type":
                    TypeText(arg);
                    break;
                case "wait":
                    Frames((int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / GameStart.FrameStep));
                    break;
                case "frames":
                    Frames(int.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    Frames(1);
                    break;
                case "screen":
                    Console.Write(Screen());
                    break;
                case "prefs":
                    Prefs(arg);
                    break;
                case "quit":
                    EngineHost.Quit();
                    break;
                default:
                    Console.WriteLine(Help);
                    break;
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
            {
                EngineHost.Step(GameStart.FrameStep);
            }
        }

        // ---- hands ----

        /// <summary>
        /// A pointer click, as Unity's event system gives it: to the IPointerClickHandler components (Button, the
        /// EventTrigger listeners) of the object, or of its nearest parent that has some.
        /// </summary>
        public static void Click(string nameOrPath)
        {
            GameObject go = FindActive(nameOrPath);
            if (go == null)
            {
                return;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                IPointerClickHandler[] handlers = t.GetComponents<Component>().OfType<IPointerClickHandler>().ToArray();
                if (handlers.Length == 0)
                {
                    continue;
                }
                foreach (IPointerClickHandler h in handlers)
                {
                    EngineHost.Run(() => h.OnPointerClick(new PointerEventData()));
                }
                return;
            }
            Console.WriteLine("[host] " + PathOf(go.transform) + " takes no click");
        }

        /// <summary>
        /// A button whose binding stood in a missing prefab (settings.json "buttonBindings"): calls Type.Method(args) on
        /// the active component of that type. Anything else is refused.
        /// </summary>
        public static void Press(string arg)
        {
            string[] words = arg.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int dot = words.Length == 0 ? -1 : words[0].LastIndexOf('.');
            if (dot <= 0)
            {
                Console.WriteLine("[host] press Type.Method [args]");
                return;
            }
            string typeName = words[0].Substring(0, dot);
            string methodName = words[0].Substring(dot + 1);
            string[] args = words.Skip(1).ToArray();
            if (!Settings.Root.GetProperty("buttonBindings").EnumerateArray().Any(b => b.GetString() == words[0]))
            {
                Console.WriteLine("[host] " + words[0] + " is no button binding (settings.json buttonBindings)");
                return;
            }
            Type type = Settings.FindType(typeName);
            if (type == null)
            {
                return;
            }
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length >= args.Length
                    && m.GetParameters().Count(p => !p.IsOptional) <= args.Length);
            if (method == null)
            {
                Console.WriteLine("[host] no public " + typeName + "." + methodName + " taking " + args.Length + " arguments");
                return;
            }
            object target = AllActive().SelectMany(g => g.GetComponents<Component>()).LastOrDefault(c => type.IsInstanceOfType(c));
            if (target == null)
            {
                Console.WriteLine("[host] no active " + typeName);
                return;
            }
            ParameterInfo[] ps = method.GetParameters();
            var values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                values[i] = i < args.Length ? Parse(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
            }
            EngineHost.Run(() => method.Invoke(target, values));
        }

        /// <summary> Types TEXT into the active input field of that name or path. </summary>
        public static void TypeText(string arg)
        {
            string[] words = arg.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            GameObject go = words.Length == 0 ? null : FindActive(words[0]);
            if (go == null)
            {
                return;
            }
            InputField field = go.GetComponents<InputField>().FirstOrDefault();
            if (field == null)
            {
                Console.WriteLine("[host] " + PathOf(go.transform) + " is no input field");
                return;
            }
            field.text = words.Length > 1 ? words[1] : "";
        }

        static object Parse(string s, Type t)
        {
            if (t.IsEnum)
            {
                return Enum.Parse(t, s, true);
            }
            if (t == typeof(string))
            {
                return s;
            }
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        // ---- eyes ----

        /// <summary> Active objects, depth first in scene order (later ones are drawn on top). </summary>
        public static List<GameObject> AllActive()
        {
            var all = new List<GameObject>();
            foreach (GameObject root in EngineHost.RootObjects.ToArray())
            {
                Collect(root.transform, all);
            }
            return all;
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            if (t == null || !t.gameObject.activeSelf)
            {
                return;
            }
            all.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
            {
                Collect(t.GetChild(i), all);
            }
        }

        /// <summary> The active object of that name, or whose path ends with that path; the topmost if several. </summary>
        public static GameObject FindActive(string nameOrPath)
        {
            List<GameObject> found = AllActive().Where(g => g.name == nameOrPath
                || (nameOrPath.Contains("/") && ("/" + PathOf(g.transform)).EndsWith("/" + nameOrPath))).ToList();
            if (found.Count == 0)
            {
                Console.WriteLine("[host] no active object " + nameOrPath);
                return null;
            }
            GameObject go = found[found.Count - 1];
            if (found.Count > 1)
            {
                Console.WriteLine("[host] " + found.Count + " active objects named so; using " + PathOf(go.transform));
            }
            return go;
        }

        public static string PathOf(Transform t)
        {
            string path = t.name;
            for (Transform p = t.parent; p != null; p = p.parent)
            {
                path = p.name + "/" + path;
            }
            return path;
        }

        /// <summary>
        /// The open panels, then the active objects under the canvas and those of any other open top-level object that
        /// shows a picture or text (the loader), with their texts.
        /// </summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "[screen] scene {0}, {1:0.0} s",
                GameStart.SceneName, Time.realtimeSinceStartup));
            Transform canvas = UiMgr.self != null && UiMgr.self.uiCanvas != null ? UiMgr.self.uiCanvas.transform : null;
            if (canvas != null)
            {
                var open = new List<string>();
                for (int i = 0; i < canvas.childCount; i++)
                {
                    Transform c = canvas.GetChild(i);
                    if (c.gameObject.activeSelf && c.GetComponents<Component>().Any(IsPanel))
                    {
                        open.Add(c.name);
                    }
                }
                sb.AppendLine("open panels: " + (open.Count == 0 ? "(none)" : string.Join(", ", open)));
                Tree(canvas, 0, sb);
            }
            foreach (GameObject root in EngineHost.RootObjects.ToArray())
            {
                if (root.activeSelf && (canvas == null || root.transform != canvas.root)
                    && root.GetComponentsInChildren<Graphic>().Length > 0)
                {
                    Tree(root.transform, 0, sb);
                }
            }
            return sb.ToString();
        }

        static bool IsPanel(Component c)
        {
            return c is PanelBase || (c is MonoBehaviour && c.GetType().Name.Contains("Panel") && c.GetType().Namespace == null);
        }

        static void Tree(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(t.name);
            var own = t.GetComponents<Component>().Where(c => c != null && c.GetType().Namespace == null
                && c.GetType().Name != t.name).Select(c => c.GetType().Name).ToList();
            if (own.Count > 0)
            {
                sb.Append(" {").Append(string.Join(", ", own)).Append('}');
            }
            if (t.GetComponents<Component>().OfType<IPointerClickHandler>().Any())
            {
                sb.Append(" [click]");
            }
            if (t.GetComponents<InputField>().Length > 0)
            {
                sb.Append(" [type]");
            }
            // GetComponent would give a placeholder a blank Text: the eyes only read what is there
            Text text = t.GetComponents<Text>().FirstOrDefault();
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            }
            sb.AppendLine();
            for (int i = 0; i < t.childCount; i++)
            {
                Tree(t.GetChild(i), depth + 1, sb);
            }
        }

        /// <summary> The saved values: one key, or all of them. </summary>
        public static void Prefs(string key)
        {
            if (key.Length > 0)
            {
                Console.WriteLine(key + " = " + (PlayerPrefs.HasKey(key) ? PrefValue(key) : "(not set)"));
                return;
            }
            foreach (string k in EngineHost.PrefsKeys.OrderBy(k => k, StringComparer.Ordinal))
            {
                Console.WriteLine(k + " = " + PrefValue(k));
            }
        }

        static string PrefValue(string key)
        {
            return EngineHost.PrefsValue(key);
        }
    }
}
