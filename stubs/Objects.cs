// Stand-in for the Unity engine (UnityEngine): game objects, their components, and the cloning,
// physics and audio parts that the game's scripts call. Engine.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        public static implicit operator bool(Object o) => o is not null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

        // Copies the original's object with its children and components as NAME(Clone); references
        // inside the copied hierarchy point at the copies. Returns the copy of the original.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object o && map.TryGetValue(o, out var mapped)) field.SetValue(component, mapped);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (var component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>
        /// A component passed here takes its whole game object and children with it, unlike Unity,
        /// where destroying a component removes only that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) =>
            Engine.later.Add((Time.time + t, 0, () => Engine.Destroy(obj as GameObject ?? ((Component)obj).gameObject)));
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        internal bool prefab;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !transform.root.gameObject.prefab;
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// The Transform is not kept in components, so GetComponent&lt;Transform&gt;() gives null
        /// in this stub, unlike Unity, which returns the object's transform.
        /// </summary>
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            Screen.constructing = true;
            var component = new T { gameObject = this };
            Screen.constructing = false;
            foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
                field.SetValue(component, new GUIStyle { name = field.Name });
            components.Add(component);
            return component;
        }

        // The active object of the scene with this name, or null.
        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine up to its first yield now, and on from there when it is due.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.later.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), Engine.frame + 1, () => { if (this) StartCoroutine(routine); }));
        }

        /// <summary>
        /// Only a public method is found here, unlike Unity's Invoke, which also calls private
        /// methods.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.later.Add((Time.time + time, 0, () => GetType().GetMethod(methodName).Invoke(this, null)));
        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new();
        Transform up;

        public Transform parent
        {
            get => up;
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }

        internal Transform root => up is null ? this : up.root;
        public Vector3 position
        {
            get => up is null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up is null ? value : up.rotation.inverse * (value - up.position);
        }
        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : up.rotation.inverse * value;
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        // The child at a path such as "Gun/muzzleFlash", active or not.
        public Transform Find(string path)
        {
            var found = this;
            foreach (var part in path.Split('/')) found = found?.children.Find(c => c.gameObject.name == part);
            return found;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
        public void AddForce(Vector3 force) => velocity = velocity + force * Time.deltaTime;
    }

    // A sphere of the given radius about its object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            // Passing false does nothing in this stub, unlike Unity, where it makes the pair
            // collide again.
            if (ignore) Engine.ignored.Add((collider1, collider2));
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second in this stub, unlike Unity, where length is the clip's real
        /// duration.
        /// </summary>
        public float length = 1f;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float playingUntil = -1f;
        public bool isPlaying => Time.time < playingUntil;

        public void Play()
        {
            playingUntil = Time.time + clip.length;
            Engine.Effect("audio: " + gameObject.name + " plays " + clip.name);
        }
    }
}
