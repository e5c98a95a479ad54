// A plain stand-in for the Unity engine, which can't run here: the objects of a level, their
// components and transforms, with only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() { return id; }

        /// <summary>False for null and once destroyed.</summary>
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>The object leaves at the end of the frame.</summary>
        public static void Destroy(Object o) { Engine.doomed.Add(o); }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.Live().SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelf = true;
        /// <summary>
        /// Any tag string is accepted here. Unity throws when a tag is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new() {
            T added = new T { gameObject = this };
            components.Add(added);
            return added;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>Active objects only, as the engine finds them.</summary>
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(o => o.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(o => o.tag == tag); }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Its own object first, then its children, depth first.</summary>
        public T GetComponentInChildren<T>() {
            // Inactive objects are searched too. By default, Unity returns a component only from
            // an active object.
            T found = GetComponent<T>();
            foreach (Transform child in transform) {
                if (found == null) found = child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }

        public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }

        IEnumerator Later(string methodName, float time) {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// Turns about z alone, which is all this 2D game needs. A child's world position follows its
    /// parent's position and turn; scale is left out of it.
    /// </summary>
    public class Transform : Component, IEnumerable {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        /// <summary>Keeps the local position and turn.</summary>
        public void SetParent(Transform newParent) {
            // Unity's one-argument SetParent keeps the world position instead.
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + Turn(localPosition, parent.rotation.degrees); }
            set { localPosition = parent == null ? value : Turn(value - parent.position, -parent.rotation.degrees); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : new Quaternion(parent.rotation.degrees + localRotation.degrees); }
        }

        public Vector3 eulerAngles { get { return new Vector3(0, 0, (rotation.degrees % 360 + 360) % 360); } }

        public void Rotate(Vector3 axis, float angle) { localRotation = new Quaternion(localRotation.degrees + axis.z * angle); }

        /// <summary>
        /// The x and y angles are ignored here. Unity turns about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(0, 0, 1), zAngle); }

        public void Translate(Vector3 translation, Space relativeTo) { position += Turn(translation, rotation.degrees); }

        /// <summary>
        /// Matches a direct child's name only. Unity's lookup also takes a path of names joined by
        /// slashes.
        /// </summary>
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        static Vector3 Turn(Vector3 v, float degrees) {
            float radians = degrees * Mathf.PI / 180, cos = Mathf.Cos(radians), sin = Mathf.Sin(radians);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
