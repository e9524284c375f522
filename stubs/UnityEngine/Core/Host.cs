// Stand-in for what runs a Unity player (stand-in only, used by the example and the tests):
// scenes registered as builders, the frame loop (Start calls, then the click's events, Update,
// Invoke, coroutines, LateUpdate, end-of-frame coroutines, destroys, quit), and the commands that
// stand in for the player's hands and eyes. Start(scene) builds the scene, sends Awake / OnEnable
// in execution order and then OnApplicationFocus(true). One command a line ('#' comments):
//   wait N        N frames
//   click PATH    a left click on the object: pointer exit (on the object entered before), enter,
//                 down, up and click, each sent up the parents to the first that handles it;
//                 mouse button 0 is down in that frame; runs one frame; an Image or other
//                 Graphic with raycastTarget off is not hit (an error line)
//   rclick        mouse button 1 down for one frame        key NAME     a KeyCode down for one frame
//   hold NAME N   a KeyCode held for N frames              wheel N      the wheel turned by N, one frame
//                 (and a scroll event to the object last clicked, under the pointer, or a parent)
//   screen        what shows, see Print below              quit         Application.Quit, at once
// PATH is a path from a scene root, or the name of one active object; PATH#N is the N-th active
// object of that path or name, for siblings of the same name. Errors print "error: ...".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static bool quit;
        private static GameObject lastEntered;

        public static void RegisterScene(string name, Action build) { Runtime.scenes[name] = build; }

        public static void Start(string sceneName)
        {
            Runtime.Build(sceneName);
            Runtime.SendFocus(true);
        }

        public static void Frame()
        {
            if (quit)
                return;
            Time.BeginFrame();
            Input.BeginFrame();
            Runtime.Frame();
            Input.EndFrame();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !quit; i++)
                Frame();
        }

        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while (!quit && (line = input.ReadLine()) != null)
            {
                Execute(line, output);
                output.Flush();
            }
        }

        public static bool Execute(string command, TextWriter output)
        {
            string[] words = command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (quit || words.Length == 0 || words[0].StartsWith("#"))
                return !quit;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            string[] args = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int n;
            KeyCode key;
            switch (words[0])
            {
                case "wait":
                    if (args.Length == 1 && int.TryParse(args[0], out n))
                        Frames(n);
                    else
                        output.WriteLine("error: wait N");
                    break;
                case "click":
                    string error;
                    GameObject target = Resolve(arg, out error);
                    if (target == null)
                    {
                        output.WriteLine("error: click " + arg + ": " + error);
                        break;
                    }
                    // As Unity's GraphicRaycaster: a Graphic with raycastTarget off is not hit.
                    Graphic graphic = target.GetComponent<Graphic>();
                    if (graphic != null && !graphic.raycastTarget)
                    {
                        output.WriteLine("error: click " + arg + ": not hit (raycastTarget off)");
                        break;
                    }
                    GameObject entered = lastEntered;
                    lastEntered = target;
                    Input.Press(KeyCode.Mouse0, 1);
                    Runtime.beforeUpdate = () => EventDispatch.Click(target, entered);
                    Frame();
                    break;
                case "rclick":
                    Input.Press(KeyCode.Mouse1, 1);
                    Frame();
                    break;
                case "key":
                case "hold":
                    n = 1;
                    if (args.Length != (words[0] == "key" ? 1 : 2) || !Enum.TryParse(args[0], true, out key) || (args.Length == 2 && !int.TryParse(args[1], out n)) || n < 1)
                    {
                        output.WriteLine("error: " + (words[0] == "key" ? "key NAME" : "hold NAME N") + " (NAME a KeyCode)");
                        break;
                    }
                    Input.Press(key, n);
                    Frames(n);
                    break;
                case "wheel":
                    float delta;
                    if (args.Length == 1 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out delta))
                    {
                        Input.Scroll(delta);
                        GameObject pointed = lastEntered;
                        Runtime.beforeUpdate = () => EventDispatch.Scroll(pointed);
                        Frame();
                    }
                    else
                        output.WriteLine("error: wheel N");
                    break;
                case "screen":
                    Print(output);
                    break;
                case "quit":
                    Application.Quit();
                    if (Application.quitRequested)
                        Runtime.Quit();
                    break;
                default:
                    output.WriteLine("error: unknown command '" + words[0] + "'");
                    break;
            }
            return !quit;
        }

        // A path from a scene root, or the name of exactly one active object.
        private static GameObject Resolve(string path, out string error)
        {
            error = null;
            int hash = path.LastIndexOf('#'), nth;
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out nth))
            {
                string name = path.Substring(0, hash);
                List<GameObject> same = new List<GameObject>();
                foreach (GameObject go in Runtime.SceneObjects())
                    if (go.activeInHierarchy && (name.Contains("/") ? PathOf(go) == name.TrimStart('/') : go.name == name))
                        same.Add(go);
                if (nth < 1 || nth > same.Count)
                    error = same.Count + " active objects have that path";
                return error == null ? same[nth - 1] : null;
            }
            if (path.Contains("/"))
            {
                Transform t = Runtime.FindPath(path);
                if (t == null)
                    error = "not found";
                else if (!t.gameObject.activeInHierarchy)
                    error = "inactive";
                return error == null ? t.gameObject : null;
            }
            GameObject found = null;
            bool inactive = false;
            foreach (GameObject go in Runtime.SceneObjects())
            {
                if (go.name != path)
                    continue;
                if (!go.activeInHierarchy)
                    inactive = true;
                else if (found != null)
                {
                    error = "more than one active object has that name";
                    return null;
                }
                else
                    found = go;
            }
            if (found == null)
                error = inactive ? "inactive" : "not found";
            return found;
        }

        // Screen: one line for each enabled Graphic of an active object, in hierarchy order (not
        // one that an enabled Mask with showMaskGraphic off hides, as Unity does not draw it),
        //   PATH: text="shown text" alpha=A          (TMP_Text up to maxVisibleCharacters, Text)
        //   PATH: sprite=NAME alpha=A                (Image; texture=NAME for RawImage; - for none)
        //   PATH: alpha=A                            (any other Graphic)
        // A is the Graphic's color alpha times the alphas of the enabled CanvasGroups above it
        // (" mat=NAME" follows on a Graphic with a material of its own, as a filter sets, and
        // " value=V" follows on the object of a Scrollbar: where its handle stands, 0 to 1); then
        //   audio PATH: clip=NAME volume=V [mute]    (each playing AudioSource; mute: not heard)
        // Numbers are printed with up to three decimals, text with \\, \" and \n escaped.
        internal static void Print(TextWriter output)
        {
            foreach (GameObject go in Runtime.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                Mask mask = go.GetComponent<Mask>();
                foreach (Graphic g in go.GetComponents<Graphic>())
                {
                    if (!g.enabled || mask != null && mask.enabled && !mask.showMaskGraphic)
                        continue;
                    StringBuilder line = new StringBuilder(PathOf(go) + ":");
                    if (g is TMP_Text)
                    {
                        TMP_Text tmp = (TMP_Text)g;
                        string shown = tmp.GetParsedText();
                        if (shown.Length > tmp.maxVisibleCharacters)
                            shown = shown.Substring(0, Math.Max(0, tmp.maxVisibleCharacters));
                        line.Append(" text=\"" + Escape(shown) + "\"");
                    }
                    else if (g is Text)
                        line.Append(" text=\"" + Escape(((Text)g).text ?? "") + "\"");
                    else if (g is Image)
                        line.Append(" sprite=" + NameOf(((Image)g).sprite));
                    else if (g is RawImage)
                        line.Append(" texture=" + NameOf(((RawImage)g).texture));
                    line.Append(" alpha=" + Number(g.color.a * GroupAlpha(go.transform)));
                    if (g.material != g.defaultMaterial)
                        line.Append(" mat=" + NameOf(g.material));
                    Scrollbar bar = go.GetComponent<Scrollbar>();
                    if (bar != null)
                        line.Append(" value=" + Number(bar.value));
                    output.WriteLine(line);
                }
            }
            foreach (GameObject go in Runtime.SceneObjects())
                foreach (AudioSource a in go.GetComponents<AudioSource>())
                    if (a.isPlaying)
                        output.WriteLine("audio " + PathOf(go) + ": clip=" + NameOf(a.clip) + " volume=" + Number(a.volume) + (a.mute ? " mute" : ""));
        }

        private static float GroupAlpha(Transform t)
        {
            float alpha = 1f;
            for (; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (CanvasGroup cg in t.GetComponents<CanvasGroup>())
                {
                    if (!cg.enabled)
                        continue;
                    alpha *= cg.alpha;
                    stop |= cg.ignoreParentGroups;
                }
                if (stop)
                    break;
            }
            return alpha;
        }

        private static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            return path;
        }

        private static string NameOf(Object o) { return o == null ? "-" : o.name; }

        private static string Number(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n"); }
    }
}
