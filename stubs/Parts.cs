// Stand-in for the Unity engine (UnityEngine): physics, animation, sound, camera and stored settings.
// There is no physics engine, animator, sound device or renderer: colliders are spheres, animations
// and sounds only record or print what plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Adds force times the frame time straight to velocity and ignores mass and position,
        /// unlike Unity, which divides by mass and also spins the body when the force is applied
        /// off its centre.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force * Time.deltaTime;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Rigidbody rigidbody => collider.rigidbody;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // The nearest active collider along the ray within distance; one that holds the origin isn't hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = default;
            var ray = direction / direction.magnitude;
            foreach (var c in World.Live.SelectMany(g => g.comps).OfType<Collider>())
            {
                var to = c.transform.position - origin;
                var along = Vector3.Dot(to, ray);
                var chord = c.radius * c.radius - (Vector3.Dot(to, to) - along * along);
                if (to.magnitude <= c.radius || chord < 0)
                    continue;
                var t = along - (float)Math.Sqrt(chord);
                if (t >= 0 && t <= distance)
                {
                    distance = t;
                    hit = new RaycastHit { point = origin + ray * t, collider = c };
                }
            }
            return hit.collider;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class Animation : Component
    {
        public string playing;
        public float since;

        public void Play(string clip)
        {
            playing = clip;
            since = Time.time;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float pitch = 1;
        public bool isPlaying;

        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("sound stops: " + name);
        }
    }

    public class Camera : Component
    {
        public float fov = 60, nearClipPlane = 0.3f;
    }

    // Kept in a file outside the repository so that values outlive a run, as Unity's do.
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-playerprefs.txt");
        static Dictionary<string, float> prefs;

        static Dictionary<string, float> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static void UseFile(string path)
        {
            file = path;
            prefs = null;
        }

        public static float GetFloat(string key) => Prefs.GetValueOrDefault(key);
        /// <summary>
        /// Ints and floats share one table here, so GetInt truncates a value set with SetFloat,
        /// unlike Unity, which keeps the two types apart.
        /// </summary>
        public static int GetInt(string key) => (int)GetFloat(key);
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void DeleteAll() => Prefs.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
