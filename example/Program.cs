// The host: plays Unity's part for the game's scripts. It starts the game at a scene, pumps frames,
// and takes typed commands from standard input (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Parsing and printing use the invariant culture, so "wait 0.5" reads the same on a
            // machine whose locale writes decimals with a comma; the default thread culture covers
            // threads started later.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string save = "save", scene = "Splash";
            // --save DIR and --lang NAME each take the next argument; any other argument names the
            // start scene, the last one winning. An unknown language name makes Enum.Parse throw
            // here, before the command loop and its catch.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--save") save = args[++i];
                else if (args[i] == "--lang") Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i]);
                else scene = args[i];
            }
            // The save directory exists and persistentDataPath points at it before the first scene
            // loads, so every script reads and writes its saves there.
            Directory.CreateDirectory(save);
            Application.persistentDataPath = save;
            Engine.SceneBuilder = Scenes.Build;
            Engine.SceneOrder = Scenes.Order;
            Engine.LoadScene(scene);
            string line;
            // Runs until the game asks to quit or standard input ends; the quit flag is checked
            // before each read, so a command that quits ends the session without waiting for
            // another line.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are comments in a command script.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                // A failing command prints one error line and the session goes on; the inner
                // exception is shown when there is one, so an exception thrown by a script through
                // Press's reflective Invoke is reported instead of its wrapper.
                try { Command(line); }
                catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            }
            return 0;
        }

        static void Frames(int count)
        {
            // Stops early once the game asks to quit, so a long wait does not step a finished
            // game.
            for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Step();
        }

        static void Command(string line)
        {
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (w[0])
            {
                case "wait":
                    // Seconds become whole frames: with a frame time of 0.02, "wait 1" steps 50
                    // frames, and a wait under half a frame rounds to none.
                    Frames((int)Math.Round(float.Parse(w[1]) / Engine.FrameTime));
                    break;
                case "press":
                    // Everything after the target is joined back with single spaces into one
                    // argument, so "press T.M Hello  World" passes "Hello World".
                    Press(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null);
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                    Frames(1);
                    break;
                case "tap":
                    Input.Tap(float.Parse(w[1]), float.Parse(w[2]));
                    Frames(1);
                    break;
                case "tile":
                    // The first active object with that name, in AllObjects order, is tapped at
                    // the screen point Camera.main projects its position to, the same path a tap
                    // command takes.
                    GameObject tile = Engine.AllObjects().FirstOrDefault(g => g.name == w[1] && g.activeInHierarchy);
                    if (tile == null) { Console.WriteLine("no tile " + w[1]); return; }
                    Vector3 p = Camera.main.WorldToScreenPoint(tile.transform.position);
                    Input.Tap(p.x, p.y);
                    Frames(1);
                    break;
                case "touch":
                    // Numbers are read as x,y pairs; an odd trailing number is dropped by the
                    // integer division and no numbers give an empty array. Unlike key, tap and
                    // tile, no frame is stepped.
                    var points = new Vector2[(w.Length - 1) / 2];
                    for (int i = 0; i < points.Length; i++) points[i] = new Vector2(float.Parse(w[1 + 2 * i]), float.Parse(w[2 + 2 * i]));
                    Input.SetTouches(points);
                    break;
                case "add":
                    Type type = Scenes.GameType(w[1]);
                    if (type == null) { Console.WriteLine("no type " + w[1]); return; }
                    Scenes.Add(w[1], type);
                    break;
                case "show":
                    if (w.Length > 1) Scenes.ShowObject(string.Join(" ", w.Skip(1))); else Scenes.ShowScene();
                    break;
                default:
                    Console.WriteLine("unknown command " + w[0]);
                    break;
            }
        }

        // What a UI button wired to TYPE.METHOD does: calls it on the active component of that type.
        static void Press(string target, string arg)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            // Takes the first component over active objects, in AllObjects order, whose class
            // short name matches; a component that is not a Behaviour has no enabled flag and
            // always counts.
            Component c = Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Component>())
                .FirstOrDefault(x => x.GetType().Name == typeName && (!(x is Behaviour) || ((Behaviour)x).enabled));
            if (c == null) { Console.WriteLine("no active " + typeName); return; }
            // A parameter left out takes its default, as the inspector's wiring would.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= (arg == null ? 0 : 1) && x.GetParameters().Skip(arg == null ? 0 : 1).All(p => p.IsOptional));
            if (m == null) { Console.WriteLine("no method " + target); return; }
            // Every slot starts at its default and the first is then replaced by the argument
            // converted to its type, e.g. "press Shop.Buy 3" calls Buy(int n, bool x = false) with
            // 3 and false.
            object[] args = m.GetParameters().Select(p => p.DefaultValue).ToArray();
            if (arg != null) args[0] = Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
            m.Invoke(c, args);
        }
    }
}
