// A plain stand-in for the Unity engine, which can't run here: the physics, rendering, sound and
// UI components, with only the members that the game's scripts call. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {
    public class Rigidbody2D : Component {
        bool kinematic;
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;

        /// <summary>A kinematic body doesn't move; making it kinematic clears its velocity.</summary>
        public bool isKinematic {
            get { return kinematic; }
            set { kinematic = value; if (value) velocity = new Vector2(0, 0); }
        }

        public Vector2 position {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force * (1 / mass); }

        public void MoveRotation(float angle) { transform.localRotation = new Quaternion(angle); }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SpriteRenderer : Component {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Component {
        public Material material = new Material();
    }

    public class Material {
        public Vector2 mainTextureOffset;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>The sound is logged instead.</summary>
        public void Play() {
            isPlaying = true;
            Debug.Log("Sound: " + (clip ? clip.name : name));
        }
    }

    public class ParticleSystem : Component {
        public Color startColor = new Color(1, 1, 1, 1);
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class Animator : Component {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }
}

namespace UnityEngine.EventSystems {
    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData { }
}
