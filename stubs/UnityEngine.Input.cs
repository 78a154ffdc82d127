// Stand-in for the Unity engine's input and immediate-mode GUI (UnityEngine.Input, KeyCode, Touch, GUI,
// GUISkin, GUIStyle) and the UI event system (UnityEngine.EventSystems): the host (example/) sets the keys,
// taps and touches of a frame; GUI.Button answers a tap inside its rectangle; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        Mouse0 = 323, Menu = 319
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>();
        static Vector2? nextTap;
        static bool tapThisFrame;
        static Touch[] touchList = new Touch[0];
        static Vector2[] fingers = new Vector2[0], lastFingers = new Vector2[0];
        public static Vector3 mousePosition;

        // The host's typed input, applied at the next frame.
        public static void PressKey(KeyCode key) { nextDown.Add(key); }
        public static void Tap(float x, float y) { nextTap = new Vector2(x, y); }
        public static void SetTouches(params Vector2[] points) { fingers = points; }

        internal static void BeginFrame()
        {
            down.Clear(); held.Clear();
            foreach (KeyCode k in nextDown) { down.Add(k); held.Add(k); }
            nextDown.Clear();
            tapThisFrame = nextTap.HasValue;
            if (tapThisFrame) { mousePosition = nextTap.Value; down.Add(KeyCode.Mouse0); }
            nextTap = null;
            var list = new List<Touch>();
            // A tap with no fingers set gives one Began touch for a single frame, and no Ended
            // touch follows. Fingers dropped from SetTouches also vanish without an Ended phase,
            // unlike a device.
            if (tapThisFrame && fingers.Length == 0)
                list.Add(new Touch { fingerId = 0, position = mousePosition, phase = TouchPhase.Began, tapCount = 1 });
            for (int i = 0; i < fingers.Length; i++)
            {
                bool had = i < lastFingers.Length;
                Vector2 delta = had ? fingers[i] - lastFingers[i] : Vector2.zero;
                list.Add(new Touch { fingerId = i, position = fingers[i], deltaPosition = delta, deltaTime = Time.deltaTime, phase = had ? (delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved) : TouchPhase.Began });
            }
            lastFingers = fingers;
            touchList = list.ToArray();
        }
        internal static void Reset()
        {
            down.Clear(); held.Clear(); nextDown.Clear(); nextTap = null; tapThisFrame = false;
            touchList = new Touch[0]; fingers = new Vector2[0]; lastFingers = new Vector2[0]; mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// held is refilled from the keys pressed this frame only, so GetKey is true just on the
        /// press frame. In Unity it stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapThisFrame; }
        public static bool GetButtonDown(string name) { return name == "Fire1" && tapThisFrame; }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int i) { return touchList[i]; }
        public static Touch[] touches { get { return touchList; } }
        internal static bool Tapped { get { return tapThisFrame; } }
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyle() { }
        /// <summary>
        /// Only fontSize is copied, whereas Unity's copy constructor copies every setting of the
        /// style.
        /// </summary>
        public GUIStyle(GUIStyle other) { if (other != null) fontSize = other.fontSize; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), horizontalScrollbar = new GUIStyle(), box = new GUIStyle();
    }

    // Immediate-mode GUI: rectangles in screen pixels from the top left; a Button is pressed by a tap
    // inside it (the host's `tap`, whose y counts from the bottom as Input.mousePosition does).
    public static class GUI
    {
        public static int depth;
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        public static bool enabled = true;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static Vector2 offset;
        // What the GUI showed this frame (labels and scrollbars), for the host's `show`.
        public static readonly List<string> Shown = new List<string>();

        internal static void BeginFrame() { groups.Clear(); offset = Vector2.zero; Shown.Clear(); }

        public static bool Button(Rect r, string text)
        {
            Shown.Add("[" + text + "]");
            if (!Input.Tapped || !enabled) return false;
            Vector2 p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height).Contains(p);
        }
        public static void Label(Rect r, string text) { Shown.Add(text); }
        public static void Label(Rect r, string text, GUIStyle style) { Shown.Add(text); }
        /// <summary>
        /// Always gives back the value it was handed. Unlike Unity, where the user can drag the
        /// thumb to change it, nothing here ever moves the scrollbar.
        /// </summary>
        public static float HorizontalScrollbar(Rect r, float value, float size, float left, float right)
        {
            Shown.Add("scrollbar " + size.ToString("0.00"));
            return value;
        }
        public static void BeginGroup(Rect r) { groups.Push(offset); offset = new Vector2(offset.x + r.x, offset.y + r.y); }
        public static void EndGroup() { offset = groups.Count > 0 ? groups.Pop() : Vector2.zero; }
    }
}

namespace UnityEngine.EventSystems
{
    // The UI event system: nothing is drawn, so no tap is ever over a UI element.
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        void OnEnable() { current = this; }
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
