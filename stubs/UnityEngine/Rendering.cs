// Stand-in for UnityEngine's renderers, materials, textures and lights (data only, no drawing), and particle systems (emission and collision events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        /// <summary>
        /// This is a plain shared field. Unity's Renderer.material getter gives the renderer its
        /// own copy of the material.
        /// </summary>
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
            // Returned events are removed from hits, so a second call for the same object in the
            // same step gives 0. Unity returns the same events again until the next simulation
            // step.
            ps.hits.RemoveAll(h => { if (!ReferenceEquals(h.Key, go)) return false; collisionEvents.Add(h.Value); return true; });
            return collisionEvents.Count;
        }
    }

    public sealed class ParticleSystem : Component
    {
        MinMaxCurve startRotation, startSpeed = 5, startLifetime = 5;
        bool loop, emissionEnabled = true;
        MinMaxCurve rateOverTime = 10;
        LayerMask collidesWith;
        [NonSerialized] internal List<KeyValuePair<GameObject, ParticleCollisionEvent>> hits = new List<KeyValuePair<GameObject, ParticleCollisionEvent>>();
        [NonSerialized] List<(Vector3 at, Vector3 v, float left)> live = new List<(Vector3, Vector3, float)>();
        [NonSerialized] float due;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public CollisionModule collision { get { return new CollisionModule(this); } }

        protected internal override void OnAdded() { Engine.FixedStep += Simulate; }

        // Each physics step a looping system emits along its forward; a particle that meets a collider on a
        // collidesWith layer ends there, and the system's object gets OnParticleCollision(that object).
        void Simulate(float dt)
        {
            if (destroyed) { Engine.FixedStep -= Simulate; return; }
            if (!gameObject.activeInHierarchy) return;
            hits.Clear();
            // A non-looping system emits nothing here. In Unity it emits over its duration once.
            if (loop && emissionEnabled)
                for (due += rateOverTime.constant * dt; due >= 1; due--) live.Add((transform.position, transform.forward * startSpeed.constant, startLifetime.constant));
            for (int i = live.Count - 1; i >= 0; i--)
            {
                var p = live[i];
                RaycastHit h;
                if (collidesWith != 0 && Physics.Raycast(p.at, p.v, out h, p.v.magnitude * dt, collidesWith))
                    hits.Add(new KeyValuePair<GameObject, ParticleCollisionEvent>(h.collider.gameObject, new ParticleCollisionEvent { intersection = h.point, velocity = p.v }));
                else if (p.left > dt) { live[i] = (p.at + p.v * dt, p.v, p.left - dt); continue; }
                live.RemoveAt(i);
            }
            // Only the system's own object is messaged. Unity also sends OnParticleCollision to
            // the hit collider's object, passing the particle system's GameObject.
            foreach (var g in hits.Select(h => h.Key).Distinct().ToList()) gameObject.SendMessage("OnParticleCollision", g, SendMessageOptions.DontRequireReceiver);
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
            public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value; } }
            public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
            public bool loop { get { return ps.loop; } set { ps.loop = value; } }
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
