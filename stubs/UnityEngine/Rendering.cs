// Stand-in for UnityEngine's renderers, materials, textures, lights and particle systems (data only, no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        public List<Vector3> positions = new List<Vector3>();
        public Color startColor, endColor;

        public void SetVertexCount(int count)
        {
            if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
            while (positions.Count < count) positions.Add(new Vector3());
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
    }

    public sealed class Shader : Object { }
    public sealed class Mesh : Object { }
    public class Texture : Object { }
    public sealed class Texture2D : Texture { public byte[] data; }
    public class RenderTexture : Texture { }
    public sealed class Sprite : Object { }
    public sealed class Light : Behaviour { }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection;
        public Vector3 velocity;
    }

    public static class ParticlePhysicsExtensions
    {
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            ps.hits.RemoveAll(h => { if (!ReferenceEquals(h.Key, go)) return false; collisionEvents.Add(h.Value); return true; });
            return collisionEvents.Count;
        }
    }

    public sealed class ParticleSystem : Component
    {
        MinMaxCurve startRotation;
        bool emissionEnabled = true;
        MinMaxCurve rateOverTime = 10;
        LayerMask collidesWith;
        [NonSerialized] internal List<KeyValuePair<GameObject, ParticleCollisionEvent>> hits = new List<KeyValuePair<GameObject, ParticleCollisionEvent>>();

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public CollisionModule collision { get { return new CollisionModule(this); } }

        public void AddCollisionEvent(GameObject go, ParticleCollisionEvent e)
        {
            hits.Add(new KeyValuePair<GameObject, ParticleCollisionEvent>(go, e));
        }

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant) { this.constant = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve startRotation { get { return ps.startRotation; } set { ps.startRotation = value; } }
        }

        public struct EmissionModule
        {
            ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return ps.rateOverTime; } set { ps.rateOverTime = value; } }
        }

        public struct CollisionModule
        {
            ParticleSystem ps;
            internal CollisionModule(ParticleSystem ps) { this.ps = ps; }
            public LayerMask collidesWith { get { return ps.collidesWith; } set { ps.collidesWith = value; } }
        }
    }
}
