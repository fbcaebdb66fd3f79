// Stand-in for the Unity engine (UnityEngine): time, input, settings, GUI, resources and the device,
// and Engine, the engine's own part that the example and the tests drive: scenes and the frame loop.
// No renderer: GUI keeps the names of what it drew, and device effects are printed and kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new();
        public static readonly List<string> effects = new();
        public static int frame;
        public static bool quit;
        internal static int? levelToLoad;
        internal static readonly List<GameObject> objects = new();
        // Invoke calls, coroutines (not before the next frame) and Destroy calls, run once due.
        internal static readonly List<(float due, int notBefore, Action run)> later = new();
        internal static readonly HashSet<(Collider, Collider)> ignored = new();
        static readonly HashSet<(Collider, Collider)> touching = new();

        public static void Effect(string what)
        {
            effects.Add(what);
            Console.WriteLine(what);
        }

        // Drops the scene there is and builds the one registered under this build index.
        public static void LoadScene(int index)
        {
            objects.Clear(); later.Clear(); ignored.Clear(); touching.Clear();
            scenes[index]();
        }

        // Takes an object out of the scene: it neither runs nor collides nor is found until instantiated.
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
            return gameObject;
        }

        public static IEnumerable<GameObject> Scene() => objects.Where(o => o.inScene && o.activeInHierarchy).ToList();

        public static void Frame()
        {
            var scripts = Scene().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            Call(scripts, "Update");
            foreach (var due in later.Where(l => l.due <= Time.time && l.notBefore <= frame).ToList())
            {
                later.Remove(due);
                due.run();
            }
            MoveBodies();
            Call(scripts, "LateUpdate");
            GUI.drawn.Clear();
            Call(scripts, "OnGUI");
            if (levelToLoad is int level)
            {
                levelToLoad = null;
                LoadScene(level);
            }
            Input.touches.Clear();
            Input.scrollWheel = 0;
            Input.keyDown = null;
            frame++;
        }

        static void Call(List<MonoBehaviour> scripts, string method)
        {
            foreach (var script in scripts.Where(s => s.gameObject.inScene && s.gameObject.activeInHierarchy)) Call(script, method);
        }

        static void Call(MonoBehaviour script, string method, params object[] args) => script.GetType().GetMethod(method)?.Invoke(script, args);

        internal static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children) Destroy(child.gameObject);
        }

        // Moves each Rigidbody by its velocity; spheres that meet on the way touch, and on the first
        // frame of a touch both objects are sent OnCollisionEnter.
        static void MoveBodies()
        {
            var colliders = Scene().Select(o => o.GetComponent<Collider>()).Where(c => c).ToList();
            Vector3 Step(Collider c) => c.GetComponent<Rigidbody>() is Rigidbody body ? body.velocity * Time.deltaTime : Vector3.zero;
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (ignored.Contains((a, b)) || ignored.Contains((b, a))) continue;
                    var start = (a.transform.position - b.transform.position).n;
                    var move = (Step(a) - Step(b)).n;
                    float t = move.LengthSquared() == 0 ? 0 : Math.Clamp(-System.Numerics.Vector3.Dot(start, move) / move.LengthSquared(), 0f, 1f);
                    if ((start + move * t).Length() > a.radius + b.radius) touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                        foreach (var (to, other) in new[] { (a, b), (b, a) })
                            foreach (var s in to.gameObject.components.OfType<MonoBehaviour>()) Call(s, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                }
            foreach (var collider in colliders) collider.transform.position = collider.transform.position + Step(collider);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame lasts a fixed 0.02 s here; Unity's deltaTime follows the real frame rate.
        /// </summary>
        const double step = 0.02;
        public static float deltaTime => (float)step;
        public static float time => (float)(Engine.frame * step);
    }

    // Like the engine, the size is refused to a component's constructor.
    public static class Screen
    {
        internal static bool constructing;
        static int Size(int n) => constructing ? throw new InvalidOperationException("Screen in a constructor") : n;
        /// <summary>
        /// The size is fixed at 1280 by 720 here; Unity reports the real screen.
        /// </summary>
        public static int width => Size(1280);
        public static int height => Size(720);
    }

    public enum KeyCode { Escape = 27 }

    // A finger on the screen this frame; a tap is a touch that presses the GUI button under it.
    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public int tapCount;
    }

    // Set by the caller for one frame: touches, the key pressed, the scroll wheel; acceleration stays.
    public static class Input
    {
        public static readonly List<Touch> touches = new();
        public static KeyCode? keyDown;
        public static float scrollWheel;
        public static Vector3 acceleration;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Axes other than Mouse ScrollWheel read 0 here; Unity reports their input and throws for
        /// a name that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0f;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    // Kept in a file outside the project (GUNSHIP_PREFS names another), so settings outlive a restart.
    public static class PlayerPrefs
    {
        static string file = Environment.GetEnvironmentVariable("GUNSHIP_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "gunship", "playerprefs.txt");
        static Dictionary<string, string> values;

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new();

        public static string GetString(string key) => Values.GetValueOrDefault(key, "");
        public static int GetInt(string key) => int.TryParse(GetString(key), out var v) ? v : 0;
        public static float GetFloat(string key) => float.TryParse(GetString(key), CultureInfo.InvariantCulture, out var v) ? v : 0f;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new();
            File.Delete(file);
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class GUISkin { }
    public class GUIStyleState { public Texture2D background; }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new(), hover = new(), active = new();
    }

    // Draws nothing: keeps what was drawn in the last frame, by name, where it was drawn.
    public static class GUI
    {
        public static GUISkin skin;
        public static readonly List<(string name, Rect rect)> drawn = new();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add(("texture " + image?.name, position));
        public static void Label(Rect position, string text) => drawn.Add(("label " + text, position));
        public static bool Button(Rect position, string text) => Button(position, text, null);

        // True when a tap of this frame is inside the button (touches count from the bottom, GUI from the top).
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(("button " + (text != "" ? text : style?.name), position));
            return Input.touches.Any(t => t.tapCount > 0 && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
        }
    }

    // Loads a texture from Resources/NAME.png beside the program; null when there is none.
    public static class Resources
    {
        /// <summary>
        /// The type argument is ignored and only PNG files are found; Unity filters by type and
        /// loads any imported asset.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance = null) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.levelToLoad = index;
        public static void OpenURL(string url) => Engine.Effect("open: " + url);

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Effect("quit");
        }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle indicatorStyle) => style = indicatorStyle;
        public static void StartActivityIndicator() => Engine.Effect("activity indicator: " + style);
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
