// A plain stand-in for the Unity engine: time, input, physics, terrain and the other components the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time;
    }

    /// <summary>Holds what the host sets; an axis never set reads 0.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static Vector3 mousePosition;

        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static bool GetMouseButton(int button) => mouseButtons[button];
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public class Material : Object { }
    public class Light : Behaviour { }
    public class Rigidbody : Component { public bool freezeRotation; }
    public class Collider : Component { public bool isTrigger; }
    public class Collision { public GameObject gameObject; }

    /// <summary>Looks straight down: a screen point p is the ground point (p.x, p.y).</summary>
    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, transform.position.y, p.y), Vector3.down);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public float GetFloat(string name) => parameters.GetValueOrDefault(name);

        public void SetFloat(string name, float value) => parameters[name] = value;

        /// <summary>Moves the parameter toward value by deltaTime / dampTime of the gap.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) =>
            parameters[name] = GetFloat(name) + (value - GetFloat(name)) * (dampTime <= deltaTime ? 1 : deltaTime / dampTime);
    }

    /// <summary>A grid of heights from 0 to 1 of size.y; the first index is the row along z, the second the column along x.</summary>
    public class TerrainData : Object
    {
        float[,] heights;
        public Vector3 size;

        public int heightmapResolution
        {
            get => heights.GetLength(0);
            set => heights = new float[value, value];
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            var patch = new float[height, width];
            for (int row = 0; row < height; row++)
                for (int column = 0; column < width; column++)
                    patch[row, column] = heights[yBase + row, xBase + column];
            return patch;
        }

        public void SetHeights(int xBase, int yBase, float[,] patch)
        {
            for (int row = 0; row < patch.GetLength(0); row++)
                for (int column = 0; column < patch.GetLength(1); column++)
                    heights[yBase + row, xBase + column] = patch[row, column];
        }
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;

        /// <summary>The world height of the nearest sample under x, z, or null off the terrain.</summary>
        internal float? SurfaceAt(float x, float z)
        {
            var size = terrainData.size;
            int last = terrainData.heightmapResolution - 1;
            int column = (int)MathF.Round((x - transform.position.x) / size.x * last);
            int row = (int)MathF.Round((z - transform.position.z) / size.z * last);
            if (column < 0 || row < 0 || column > last || row > last) return null;
            return terrainData.GetHeights(column, row, 1, 1)[0, 0] * size.y + transform.position.y;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        static List<T> All<T>() where T : Component => Engine.scene.Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

        /// <summary>Hits terrains only: the first point along the ray, stepped every 0.05, at or below a surface.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            var terrains = All<Terrain>();
            for (float distance = 0; distance <= maxDistance; distance += 0.05f)
            {
                var point = ray.origin + ray.direction * distance;
                foreach (var terrain in terrains)
                    if (terrain.SurfaceAt(point.x, point.z) is float surface && point.y <= surface)
                    {
                        hit = new RaycastHit { point = new Vector3(point.x, surface, point.z) };
                        return true;
                    }
            }
            hit = default;
            return false;
        }

        /// <summary>
        /// Each object with a Rigidbody stands on the terrain under it; when its Collider starts to overlap another (boxes
        /// of localScale, in x and z), both objects' scripts hear of it once.
        /// </summary>
        internal static void Step()
        {
            var terrains = All<Terrain>();
            foreach (var body in All<Rigidbody>())
                foreach (var terrain in terrains)
                    if (terrain.SurfaceAt(body.transform.position.x, body.transform.position.z) is float surface)
                    {
                        var position = body.transform.position;
                        position.y = surface;
                        body.transform.position = position;
                    }
            var colliders = All<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (colliders[i].GetComponent<Rigidbody>() == null) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (j == i || (j < i && b.GetComponent<Rigidbody>() != null) || !Overlap(a.transform, b.transform)) continue;
                    now.Add((a, b));
                    if (!overlaps.Contains((a, b))) Touch(a, b);
                }
            }
            overlaps = now;
        }

        static bool Overlap(Transform a, Transform b) =>
            MathF.Abs(a.position.x - b.position.x) < (a.localScale.x + b.localScale.x) / 2 &&
            MathF.Abs(a.position.z - b.position.z) < (a.localScale.z + b.localScale.z) / 2;

        static void Touch(Collider a, Collider b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (a.isTrigger || b.isTrigger) Engine.Send(script, "OnTriggerEnter", other);
                    else Engine.Send(script, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }
    }
}
