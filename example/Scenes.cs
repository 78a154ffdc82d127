// The scene table: for each scene name, the objects it has, with their components, names, tags,
// layers, children and inspector values. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The static constructor appends Stage_0 to Stage_28 and then Ending and Loading, giving
        /// 37 names with Stage_0 at index 6.
        /// </summary>
        public static readonly List<string> Order = new List<string> { "Splash", "Intro", "Title", "PreLoading", "WorldMap", "Dialogues" };
        static readonly Dictionary<string, Action> table = new Dictionary<string, Action>();

        /// <summary>
        /// Field initializers run before this body, so the stage names land after the six listed
        /// ones. Each non-public static Build_ method must match Action or CreateDelegate throws;
        /// for example, Build_WorldMap gives the key WorldMap.
        /// </summary>
        static Scenes()
        {
            for (int i = 0; i <= 28; i++) Order.Add("Stage_" + i);
            Order.Add("Ending"); Order.Add("Loading");
            // Each scene is built by a method named Build_SCENE (Build_Stage_ builds every Stage_N).
            foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic))
                if (m.Name.StartsWith("Build_")) table[m.Name.Substring(6)] = (Action)Delegate.CreateDelegate(typeof(Action), m);
        }

        // Builds the named scene; false (and an empty scene) for one the table lacks.
        public static bool Build(string name)
        {
            Action build;
            if (!table.TryGetValue(name, out build))
            {
                int n;
                // For Stage_12 the exact lookup fails, the suffix 12 parses as an int, and the
                // shared Stage_ builder is used. A non-numeric suffix returns false.
                if (!(name.StartsWith("Stage_") && int.TryParse(name.Substring(6), out n) && table.TryGetValue("Stage_", out build))) return false;
            }
            // Counting first and skipping that many afterwards relies on AllObjects listing newly
            // built objects after existing ones, so only this scene's objects get placeholders.
            int first = Engine.AllObjects().Count();
            build();
            foreach (GameObject g in Engine.AllObjects().Skip(first).ToArray()) FillPlaceholders(g);
            return true;
        }

        /// <summary>
        /// Searches only the assembly that defines GameManager for a Component type with this
        /// simple name, ignoring namespaces; the first match wins, and the result is null when
        /// there is none.
        /// </summary>
        public static Type GameType(string name)
        {
            return new[] { typeof(GameManager).Assembly }.SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        // `add TYPE`: a new object in the current scene with that component.
        public static void Add(string name, Type type)
        {
            GameObject g = null;
            Engine.Build(() =>
            {
                g = new GameObject(name);
                // A Graphic or mesh-effect type gets a Text first. When the requested type is Text
                // itself, this is its only copy, because the check below then finds it.
                if (typeof(UnityEngine.UI.Graphic).IsAssignableFrom(type) || typeof(UnityEngine.UI.BaseMeshEffect).IsAssignableFrom(type)) g.AddComponent<Text>();
                AddExtras(g, type);
                // AddExtras runs before this check, so a component of the requested type that it
                // has already added is not added a second time.
                if (g.GetComponent(type) == null) g.AddComponent(type);
                FillPlaceholders(g);
            });
        }

        static partial void AddExtras(GameObject g, Type type);

        static readonly Type[] blanks = { typeof(Sprite), typeof(AudioClip), typeof(Texture2D), typeof(Texture), typeof(Material), typeof(GUISkin) };

        // Fields the scene leaves null that are art, sound or skins get blank placeholders named after the field.
        static void FillPlaceholders(GameObject g)
        {
            // Walks each component's class and its bases while they are in the global namespace,
            // as CSVParsing is, and stops at the first namespaced type such as MonoBehaviour.
            // DeclaredOnly on each step reaches private fields of base classes.
            foreach (Component c in g.GetComponents<Component>())
                for (Type t = c.GetType(); t != null && t.Namespace == null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (blanks.Contains(f.FieldType) && f.GetValue(c) == null)
                        {
                            // Texture cannot be created directly, so a Texture2D is made instead;
                            // both texture kinds get a 1×1 RGB24 texture without mipmaps. For
                            // example, a null Texture field named icon gets a 1×1 Texture2D named
                            // icon.
                            var blank = (UnityEngine.Object)Activator.CreateInstance(f.FieldType == typeof(Texture) ? typeof(Texture2D) : f.FieldType, f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture) ? new object[] { 1, 1, TextureFormat.RGB24, false } : null);
                            blank.name = f.Name;
                            f.SetValue(c, blank);
                        }
                        else if (f.FieldType.IsArray && blanks.Contains(f.FieldType.GetElementType()) && f.GetValue(c) is Array a)
                            for (int i = 0; i < a.Length; i++)
                                if (a.GetValue(i) == null)
                                {
                                    // Only arrays that already exist are filled, slot by slot, and
                                    // slots that are already set stay as they are. A null slot 2
                                    // of a field named sprites gets a blank named sprites[2].
                                    var blank = (UnityEngine.Object)Activator.CreateInstance(f.FieldType.GetElementType());
                                    blank.name = f.Name + "[" + i + "]";
                                    a.SetValue(blank, i);
                                }
                    }
        }

        // Building blocks for the scene table.
        static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null, int layer = 0)
        {
            // Passing worldPositionStays false keeps the local position, rotation and scale at
            // their defaults under the parent. The active state is set last.
            GameObject g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            if (tag != null) g.tag = tag;
            g.layer = layer;
            g.SetActive(active);
            return g;
        }
        // A template that the scripts Instantiate: kept under an inactive root, so it never runs itself.
        static GameObject Prefab(string name, GameObject parent = null)
        {
            // Reuses a top-level Prefabs root if one exists, otherwise makes it inactive. The
            // template keeps its own active flag on, so a copy placed under an active parent is
            // active.
            GameObject root = Engine.AllObjects().FirstOrDefault(g => g.name == "Prefabs" && g.transform.parent == null) ?? Obj("Prefabs", active: false);
            return Obj(name, parent ?? root);
        }
        static GameObject Ui(string name, GameObject parent = null, bool active = true)
        {
            GameObject g = new GameObject(name, typeof(RectTransform));
            if (parent != null) g.transform.SetParent(parent.transform, false);
            g.SetActive(active);
            return g;
        }
        static T With<T>(this GameObject g, Action<T> init = null) where T : Component
        {
            // Works as get-or-add: a second With<Image> on the same object returns the first
            // Image, and the init callback runs on it either way.
            T c = g.GetComponent<T>() ?? g.AddComponent<T>();
            if (init != null) init(c);
            return c;
        }
        static Text Label(string name, GameObject parent, string text = "", bool active = true)
        {
            return Ui(name, parent, active).With<Text>(t => t.text = text);
        }
        static Button Btn(string name, GameObject parent, bool active = true)
        {
            GameObject g = Ui(name, parent, active);
            g.With<Image>();
            return g.With<Button>();
        }
        static Camera MainCamera(float size = 5, float z = -10)
        {
            // The MainCamera tag lets Camera.main find this camera. It is placed at z -10 with an
            // orthographic size of 5 unless told otherwise.
            GameObject g = Obj("Main Camera", tag: "MainCamera");
            g.transform.position = new Vector3(0, 0, z);
            return g.With<Camera>(c => c.orthographicSize = size);
        }

        // `show`: the scene's name and its active objects' texts.
        public static void ShowScene()
        {
            Console.WriteLine("in scene " + Application.loadedLevelName);
            // Lists only objects active in the hierarchy, and only their enabled Text with
            // non-empty text; line breaks print as " / ".
            foreach (GameObject g in Engine.AllObjects().Where(x => x.activeInHierarchy).ToArray())
                foreach (Text t in g.GetComponents<Text>())
                    if (t.enabled && !string.IsNullOrEmpty(t.text)) Console.WriteLine("  " + g.name + ": " + t.text.Replace("\n", " / "));
            foreach (string s in GUI.Shown) Console.WriteLine("  gui: " + s);
        }

        // `show NAME`: that object's position, active state, components and children.
        public static void ShowObject(string name)
        {
            // GameObject.Find is tried first, and the fallback takes the first object with that
            // exact name, whether active or not.
            GameObject g = GameObject.Find(name) ?? Engine.AllObjects().FirstOrDefault(x => x.name == name);
            if (g == null) { Console.WriteLine("no object " + name); return; }
            Vector3 p = g.transform.position;
            // Coordinates print with at most three decimals, so 1.23456 shows as 1.235.
            Console.WriteLine(string.Format("{0} at ({1:0.###}, {2:0.###}, {3:0.###}) {4}", g.name, p.x, p.y, p.z, g.activeInHierarchy ? "active" : "inactive"));
            foreach (Component c in g.GetComponents<Component>()) Console.WriteLine("  " + Describe(c));
            foreach (Transform t in g.transform) Console.WriteLine("  child " + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
        }

        /// <summary>
        /// The checks are independent, so one component can collect several parts. A SpriteRenderer
        /// also gets the Renderer sorting, and a RectTransform gets the Transform scale and
        /// rotation.
        /// </summary>
        static string Describe(Component c)
        {
            string s = c.GetType().Name;
            if (c is Behaviour && !((Behaviour)c).enabled) s += " (disabled)";
            if (c is Text) s += " \"" + ((Text)c).text + "\"";
            if (c is Image) s += " sprite=" + (((Image)c).sprite == null ? "none" : ((Image)c).sprite.name) + " fill=" + ((Image)c).fillAmount.ToString("0.##");
            if (c is SpriteRenderer) s += " sprite=" + (((SpriteRenderer)c).sprite == null ? "none" : ((SpriteRenderer)c).sprite.name) + " color=" + ((SpriteRenderer)c).color;
            if (c is Button) s += ((Button)c).interactable ? " interactable" : " not interactable";
            if (c is Transform) s += string.Format(" scale=({0:0.##}, {1:0.##}, {2:0.##})", c.transform.localScale.x, c.transform.localScale.y, c.transform.localScale.z) + " rotation=" + c.transform.eulerAngles;
            if (c is Renderer) s += " layer=" + ((Renderer)c).sortingLayerName + " order=" + ((Renderer)c).sortingOrder;
            if (c is Canvas) s += (((Canvas)c).overrideSorting ? " override" : "") + " layer=" + ((Canvas)c).sortingLayerName + " order=" + ((Canvas)c).sortingOrder;
            if (c is Light) s += " intensity=" + ((Light)c).intensity.ToString("0.##");
            if (c is Animator) s += ((Animator)c).GetBool("walk") ? " walk" : "";
            if (c is ParticleSystem) s += ((ParticleSystem)c).isPlaying ? " playing" : " stopped";
            if (c is AudioSource) s += ((AudioSource)c).isPlaying ? " playing" : " stopped";
            if (c is AudioSource && ((AudioSource)c).lastOneShot != null) s += " last=" + ((AudioSource)c).lastOneShot.name;
            if (c is Camera) s += " size=" + ((Camera)c).orthographicSize.ToString("0.##");
            return s;
        }
    }
}
