// Stand-in for the Unity engine (not the engine itself): camera, colliders, animation and sound,
// with only the members the game's scripts call. No renderer and no audio device: a sound that
// would be heard is written to Engine.events as "heard <clip>".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>The ray from the camera through a point of the view (0..1 on each axis).</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360f);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * tan * Screen.width / Screen.height, (position.y - 0.5f) * 2f * tan, 1f);
            return new Ray(transform.position, transform.rotation * local.normalized);
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>An axis-aligned box around the object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1f, 1f, 1f);

        /// <summary>How far along the ray it enters the box, or -1 when it misses.</summary>
        internal float Distance(Ray ray)
        {
            Vector3 middle = transform.position + center;
            float near = 0f, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = ray.origin[axis], direction = ray.direction[axis];
                float low = middle[axis] - size[axis] / 2f, high = middle[axis] + size[axis] / 2f;
                if (direction == 0f)
                {
                    if (origin < low || origin > high)
                        return -1f;
                    continue;
                }
                float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
                if (near > far)
                    return -1f;
            }
            return near;
        }
    }

    public class CharacterController : Collider
    {
    }

    public class Rigidbody : Component
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1f;
        public int layer;
        internal float length, end = -1f;
    }

    /// <summary>Plays named clips; a clip plays for its length over its speed and stops the others of its layer.</summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

        public bool isPlaying => states.Values.Any(s => Time.time < s.end);

        public bool IsPlaying(string name) => this[name] != null && Time.time < this[name].end;

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
                return false;
            foreach (AnimationState other in states.Values.Where(s => s.layer == state.layer))
                other.end = -1f;
            state.end = Time.time + state.length / state.speed;
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>A source's clip plays, looping, while its object is active (Engine.Playing).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (enabled)
                PlayClipAtPoint(clip, transform.position);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null && AudioListener.volume > 0f)
                Engine.events.Add("heard " + clip.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
