using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Unity's part for the game: loads a scene, runs frames, and carries out the commands
    /// click, set, press, key, swipe, wait, screen and quit. No game rule lives here.
    /// </summary>
    public class Shell
    {
        /// <summary>Frames run after each command so that what it set off happens.</summary>
        const int FramesAfterCommand = 2;

        readonly TextWriter m_out;

        Shell(TextWriter output) { m_out = output; }

        /// <summary>Registers the scenes and loads the first one (the preloader, or the named scene).</summary>
        public static Shell Start(string firstScene, TextWriter output)
        {
            EngineLoop.Reset();
            Scenes.Register();
            if (string.IsNullOrEmpty(firstScene)) SceneManager.LoadScene(0);
            else SceneManager.LoadScene(firstScene);
            EngineLoop.Run(1f);
            return new Shell(output);
        }

        /// <summary>Carries out one command line; false once the game should stop.</summary>
        public bool Execute(string line)
        {
            string[] parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            string cmd = parts[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "quit": return false;
                    case "screen": m_out.Write(Screen()); return true;
                    case "wait": EngineLoop.Run(float.Parse(parts[1], CultureInfo.InvariantCulture)); return true;
                    case "key":
                        Input.FeedKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
                        EngineLoop.Run(FramesAfterCommand * EngineLoop.FrameTime);
                        return true;
                    case "click": Click(Find(string.Join(" ", parts.Skip(1)))); break;
                    case "set": SetCommand(parts); break;
                    case "press": Press(parts); break;
                    case "swipe": Swipe(parts.Skip(1).Take(4).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray()); return true;
                    default: m_out.WriteLine("unknown command: " + cmd); return true;
                }
                EngineLoop.Run(FramesAfterCommand * EngineLoop.FrameTime);
            }
            catch (HostException e) { m_out.WriteLine(e.Message); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                m_out.WriteLine("bad command: " + line.Trim());
            }
            return !Application.QuitRequested;
        }

        class HostException : Exception { public HostException(string message) : base(message) { } }

        /// <summary>"set &lt;path&gt; &lt;value&gt;": a path may hold spaces (e.g. "UI Root/..."), so the longest
        /// leading words that name an active object are the path and the rest is the value.</summary>
        static void SetCommand(string[] parts)
        {
            for (int n = parts.Length - 2; n >= 1; n--)
            {
                GameObject go;
                try { go = Find(string.Join(" ", parts.Skip(1).Take(n))); }
                catch (HostException) { continue; }
                Set(go, string.Join(" ", parts.Skip(1 + n)));
                return;
            }
            Set(Find(parts[1]), string.Join(" ", parts.Skip(2)));
        }

        /// <summary>An active object by its path from a scene root, e.g. "UI Root/MainMenu/Play". Among active
        /// siblings of the same name (copied rows), "Name[2]" picks the third; plain "Name" the first.</summary>
        public static GameObject Find(string path)
        {
            Transform found = Find(EngineLoop.RootObjects().Select(g => g.transform), path.Trim('/').Split('/'), 0);
            if (found == null) throw new HostException("no active object at " + path);
            return found.gameObject;
        }

        static Transform Find(IEnumerable<Transform> level, string[] names, int depth)
        {
            string name = names[depth]; int index = -1;
            int bracket = name.LastIndexOf('[');
            if (bracket > 0 && name.EndsWith("]") && int.TryParse(name.Substring(bracket + 1, name.Length - bracket - 2), out index))
                name = name.Substring(0, bracket);
            var candidates = level.Where(t => t.name == name && t.gameObject.activeInHierarchy).ToList();
            if (index >= 0) candidates = candidates.Skip(index).Take(1).ToList();
            foreach (Transform t in candidates)
            {
                Transform found = depth == names.Length - 1 ? t : Find(t.Cast<Transform>(), names, depth + 1);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A click as the UI kits deliver it: NGUI through UICamera, uGUI through the Button's onClick.
        /// A touch does not reach a disabled button (uGUI: switched off or not interactable; NGUI: isEnabled off).</summary>
        public static void Click(GameObject go)
        {
            var button = go.GetComponent<UnityEngine.UI.Button>();
            if (button != null) { if (button.interactable && button.enabled) button.onClick.Invoke(); return; }
            if (go.GetComponents<UIButton>().Any(b => !b.isEnabled)) return;
            var toggle = go.GetComponent<UnityEngine.UI.Toggle>();
            if (toggle != null) { toggle.isOn = !toggle.isOn; return; }
            UICamera.Click(go);
        }

        /// <summary>A value typed or dragged into an input, slider or toggle.</summary>
        public static void Set(GameObject go, string value)
        {
            if (go.GetComponent<UIInput>() is UIInput input) input.value = value;
            else if (go.GetComponent<UIToggle>() is UIToggle toggle) toggle.value = bool.Parse(value);
            else if (go.GetComponent<UIProgressBar>() is UIProgressBar bar) bar.value = float.Parse(value, CultureInfo.InvariantCulture);
            else if (go.GetComponent<UnityEngine.UI.InputField>() is UnityEngine.UI.InputField field) field.text = value;
            else if (go.GetComponent<UnityEngine.UI.Toggle>() is UnityEngine.UI.Toggle t) t.isOn = bool.Parse(value);
            else if (go.GetComponent<UnityEngine.UI.Slider>() is UnityEngine.UI.Slider s) s.value = float.Parse(value, CultureInfo.InvariantCulture);
            else throw new HostException("no input, slider or toggle at " + go.name);
        }

        /// <summary>"press &lt;path&gt; &lt;seconds&gt;": a touch held down on the object (OnPress(true)) for
        /// the seconds, then lifted (OnPress(false)); a path may hold spaces.</summary>
        static void Press(string[] parts)
        {
            float seconds = float.Parse(parts[parts.Length - 1], CultureInfo.InvariantCulture);
            GameObject go = Find(string.Join(" ", parts.Skip(1).Take(parts.Length - 2)));
            UICamera.Press(go, true);
            EngineLoop.Run(seconds);
            UICamera.Press(go, false);
        }

        /// <summary>A touch moved from (x1, y1) to (x2, y2) over a few frames.</summary>
        static void Swipe(float[] p)
        {
            const int steps = 6;
            Vector2 from = new Vector2(p[0], p[1]), to = new Vector2(p[2], p[3]), last = from;
            for (int i = 0; i <= steps; i++)
            {
                Vector2 pos = Vector2.Lerp(from, to, i / (float)steps);
                TouchPhase phase = i == 0 ? TouchPhase.Began : i == steps ? TouchPhase.Ended : TouchPhase.Moved;
                Input.FeedTouches(new Touch { fingerId = 0, position = pos, deltaPosition = pos - last, deltaTime = EngineLoop.FrameTime, tapCount = 1, phase = phase });
                last = pos;
                EngineLoop.Step();
            }
            EngineLoop.Step();
        }

        /// <summary>The text renderer: every active object that shows something, by path, with what it shows.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in EngineLoop.RootObjects()) Render(root.transform, root.name, sb);
            return sb.ToString();
        }

        static void Render(Transform t, string path, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy) return;
            string shown = Shown(t.gameObject);
            if (shown != null) sb.Append(path).Append(": ").AppendLine(shown);
            foreach (Transform child in t) Render(child, path + "/" + child.name, sb);
        }

        static string Shown(GameObject go)
        {
            var parts = new System.Collections.Generic.List<string>();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Behaviour b && !b.enabled) continue;
                switch (c)
                {
                    case UILabel l: parts.Add("\"" + l.text + "\""); break;
                    case UISprite s: parts.Add("sprite " + s.spriteName); break;
                    case UIToggle tg: parts.Add("toggle " + (tg.value ? "on" : "off")); break;
                    case UIInput i: parts.Add("input \"" + i.value + "\""); break;
                    case UIProgressBar pb: parts.Add((pb is UISlider ? "slider " : "bar ") + pb.value.ToString("0.##", CultureInfo.InvariantCulture)); break;
                    case UIButton _: parts.Add("button"); break;
                    case UnityEngine.UI.Text ut: parts.Add("\"" + ut.text + "\""); break;
                    case UnityEngine.UI.Button _: parts.Add("button"); break;
                    case UnityEngine.UI.Toggle ug: parts.Add("toggle " + (ug.isOn ? "on" : "off")); break;
                    case UnityEngine.UI.Slider us: parts.Add("slider " + us.value.ToString("0.##", CultureInfo.InvariantCulture)); break;
                    case UnityEngine.UI.InputField f: parts.Add("input \"" + f.text + "\""); break;
                }
            }
            return parts.Count == 0 ? null : string.Join(", ", parts);
        }
    }
}
