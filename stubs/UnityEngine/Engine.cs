// A plain stand-in for the Unity engine, which can't run here: the host's side, which plays the
// engine's part for the example and the tests. A frame is 0.02 s; messages are found by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static List<(BoxCollider2D, BoxCollider2D)> touching = new List<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>Empties the level and starts its time again.</summary>
        public static void Clear() {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.clicked = false;
            Application.loadedLevelName = null;
        }

        /// <summary>Makes Input.GetMouseButtonDown(0) true for the next frame.</summary>
        public static void Click() { Input.clicked = true; }

        /// <summary>Presses a UI object, as the UI's event system does.</summary>
        public static void Press(GameObject ui) {
            foreach (IPointerDownHandler handler in ui.components.OfType<IPointerDownHandler>().ToList())
                handler.OnPointerDown(new PointerEventData());
        }

        public static void Run(float seconds) {
            for (int frame = 0; frame < System.Math.Round(seconds / 0.02); frame++) Step();
        }

        /// <summary>
        /// Start for what hasn't started; unless time is stopped, a fixed step (FixedUpdate,
        /// physics, triggers); Update; the Invokes and coroutines that are due; then destroyed
        /// objects leave.
        /// </summary>
        public static void Step() {
            // Every frame lasts exactly 0.02 s of game time, scaled by timeScale; in Unity, frame
            // time follows the real frame rate.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started)) {
                script.started = true;
                Send(script, "Start");
            }
            // Here a stopped clock skips the fixed step, and any other timeScale gives exactly one
            // fixed step per frame, with deltaTime scaled. Unity instead runs FixedUpdate zero or
            // more times per frame, as many fixed steps as the elapsed time covers.
            if (Time.timeScale != 0) {
                SendAll("FixedUpdate");
                foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic)) {
                    body.velocity += new Vector2(0, -9.81f) * (body.gravityScale * Time.deltaTime);
                    body.position += body.velocity * Time.deltaTime;
                }
                Triggers();
            }
            SendAll("Update");
            foreach (var due in routines.Where(r => r.due <= Time.time).ToList()) {
                routines.Remove(due);
                if (due.owner && due.owner.gameObject.activeInHierarchy) Resume(due.owner, due.routine);
            }
            Input.clicked = false;
            foreach (Object gone in doomed) Remove(gone);
            doomed.Clear();
        }

        internal static List<GameObject> Live() { return objects.Where(o => o.activeInHierarchy).ToList(); }

        internal static void Send(MonoBehaviour script, string message, params object[] args) {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static List<MonoBehaviour> Scripts() {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToList();
        }

        static void SendAll(string message) {
            foreach (MonoBehaviour script in Scripts().Where(s => s.started)) Send(script, message);
        }

        static void Remove(Object gone) {
            gone.destroyed = true;
            if (gone is Component component) component.gameObject.components.Remove(component);
            if (!(gone is GameObject o)) return;
            objects.Remove(o);
            foreach (Component part in o.components) part.destroyed = true;
            foreach (Transform child in o.transform) Remove(child.gameObject);
        }

        /// <summary>
        /// Pairs of enabled colliders, one of them a trigger, whose boxes (size times localScale,
        /// turn ignored) overlap. The trigger's side hears first; of two triggers, the one made first.
        /// </summary>
        static void Triggers() {
            List<BoxCollider2D> colliders = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).ToList();
            var now = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    // A pair counts here even when neither object has a Rigidbody2D, unlike Unity,
                    // which sends trigger messages only when at least one of the two has one.
                    if ((a.isTrigger || b.isTrigger) && Overlap(a, b)) now.Add(a.isTrigger ? (a, b) : (b, a));
                }
            }
            foreach (var pair in touching.Except(now)) Tell(pair, "OnTriggerExit2D");
            foreach (var pair in now) Tell(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b) {
            Vector3 gap = a.transform.position - b.transform.position, scaleA = a.transform.localScale, scaleB = b.transform.localScale;
            return Mathf.Abs(gap.x) * 2 < a.size.x * scaleA.x + b.size.x * scaleB.x
                && Mathf.Abs(gap.y) * 2 < a.size.y * scaleA.y + b.size.y * scaleB.y;
        }

        static void Tell((BoxCollider2D first, BoxCollider2D second) pair, string message) {
            Hear(pair.first, message, pair.second);
            Hear(pair.second, message, pair.first);
        }

        static void Hear(Collider2D own, string message, Collider2D other) {
            if (!own.gameObject || !own.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour script in own.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToList())
                Send(script, message, other);
        }
    }
}
