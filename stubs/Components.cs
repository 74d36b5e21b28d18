// Stand-in for Unity's value types and built-in components, with only the members the game's
// scripts call. Nothing is rendered, simulated or heard: values are kept for a run to read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Quaternion(float x, float y, float z, float w);

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Camera : Component
    {
        public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();

        // With no renderer, a screen point is taken as world units.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Material : Object { }

    public class AudioClip : Object { }

    // The speaker keeps the list of clips it played.
    public class AudioSource : Component
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        public bool isPlaying { get; private set; }

        /// <summary>
        /// This only sets the flag, which then stays true until Stop. Unity's isPlaying also turns
        /// false when a clip that does not loop reaches its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => _values[name] = value;
        public void SetInteger(string name, int value) => _values[name] = value;
        public bool GetBool(string name) => _values.TryGetValue(name, out var value) && (bool)value;
        public int GetInteger(string name) => _values.TryGetValue(name, out var value) ? (int)value : 0;
    }

    public class LineRenderer : Component
    {
        private Vector3[] _positions = new Vector3[0];
        public Material material;
        public float startWidth, endWidth;
        public bool useWorldSpace;
        public int numCapVertices;

        public int positionCount { get => _positions.Length; set => Array.Resize(ref _positions, value); }

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; private set; } = new Vector2[0];

        public bool SetPoints(List<Vector2> points)
        {
            this.points = points.ToArray();
            return true;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }
}
