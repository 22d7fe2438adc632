// Stand-in for the Unity engine: box colliders, rigidbody marks, trigger messages, Raycast and
// the legacy particle system (emitter, animator, world particle collider).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box of a set size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        internal Vector3 Min => transform.position - size * 0.5f;
        internal Vector3 Max => transform.position + size * 0.5f;

        internal bool Contains(Vector3 p) =>
            p.x > Min.x && p.x < Max.x && p.y > Min.y && p.y < Max.y && p.z > Min.z && p.z < Max.z;

        internal bool Overlaps(Collider other) =>
            Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y &&
            Min.z < other.Max.z && other.Min.z < Max.z;

        /// <summary>Where along the segment from a to b it first enters the box (0 to 1), or null.</summary>
        internal float? Hit(Vector3 a, Vector3 b)
        {
            float[] theFrom = { a.x, a.y, a.z }, theTo = { b.x, b.y, b.z }, theMin = { Min.x, Min.y, Min.z }, theMax = { Max.x, Max.y, Max.z };
            float theEnter = 0, theLeave = 1;
            for (var i = 0; i < 3; i++)
            {
                var d = theTo[i] - theFrom[i];
                if (Math.Abs(d) < 1e-9)
                {
                    if (theFrom[i] <= theMin[i] || theFrom[i] >= theMax[i]) return null;
                    continue;
                }
                float t0 = (theMin[i] - theFrom[i]) / d, t1 = (theMax[i] - theFrom[i]) / d;
                theEnter = Math.Max(theEnter, Math.Min(t0, t1));
                theLeave = Math.Min(theLeave, Math.Max(t0, t1));
                if (theEnter > theLeave) return null;
            }
            return theEnter;
        }

        internal override void CopySettings(Component source) => size = ((Collider)source).size;
    }

    /// <summary>Marks a body: trigger messages go out only for pairs where one side has one.</summary>
    public class Rigidbody : Component { }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> theOverlaps = new HashSet<(Collider, Collider)>();
        static Collider[] theColliders = new Collider[0];

        /// <summary>True when an active collider lies on the ray, except one that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            var theLength = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            var theEnd = origin + direction * (distance / Math.Max(theLength, 1e-6f));
            return Active(World.LiveObjects().Where(o => o.activeInHierarchy))
                .Any(c => !c.Contains(origin) && c.Hit(origin, theEnd).HasValue);
        }

        static Collider[] Active(IEnumerable<GameObject> objects) =>
            objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => !c.removed).ToArray();

        /// <summary>Particles move, age and hit colliders; then pairs that start to overlap get OnTriggerEnter.</summary>
        internal static void Simulate(GameObject[] activeObjects)
        {
            theColliders = Active(activeObjects);
            foreach (var theEmitter in activeObjects.SelectMany(o => o.components.OfType<ParticleEmitter>()).ToArray())
                theEmitter.Advance(Time.deltaTime);

            var theNow = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < theColliders.Length; i++)
                for (var j = i + 1; j < theColliders.Length; j++)
                {
                    Collider a = theColliders[i], b = theColliders[j];
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if (!a.Overlaps(b)) continue;
                    theNow.Add((a, b));
                    if (theOverlaps.Contains((a, b)) || theOverlaps.Contains((b, a))) continue;
                    if (a) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    if (b) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            theOverlaps = theNow;
        }

        /// <summary>The active colliders outside the emitter's own hierarchy, that its particles can hit.</summary>
        internal static Collider[] Targets(GameObject emitter) =>
            theColliders.Where(c => c && !World.SameHierarchy(c.gameObject, emitter)).ToArray();

        /// <summary>The first of the targets that the particle's path from a to b enters, or null.</summary>
        internal static Collider ParticleHit(Collider[] targets, Vector3 from, Vector3 to)
        {
            Collider theFirst = null;
            var theNearest = float.MaxValue;
            foreach (var theTarget in targets)
                if (theTarget.Hit(from, to) is float t && t < theNearest) (theFirst, theNearest) = (theTarget, t);
            return theFirst;
        }
    }

    internal struct Particle
    {
        public Vector3 position;
        public Vector3 velocity;
        public float energy;
        public float size;
        public Color color;
    }

    /// <summary>Holds live particles; where its object carries a WorldParticleCollider, they hit colliders.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit;
        public float minEnergy = 1, maxEnergy = 1;
        public float minEmission = 10, maxEmission = 10;
        public Vector3 worldVelocity;
        public Vector3 rndVelocity;
        readonly List<Particle> itsParticles = new List<Particle>();
        float itsEmissionDue;

        public int particleCount => itsParticles.Count;

        /// <summary>Makes count particles at the object's position with worldVelocity plus a random spread.</summary>
        public void Emit(int count)
        {
            for (var i = 0; i < count; i++)
                Emit(transform.position,
                    worldVelocity + new Vector3(Random.Range(-rndVelocity.x, rndVelocity.x), Random.Range(-rndVelocity.y, rndVelocity.y), Random.Range(-rndVelocity.z, rndVelocity.z)),
                    0.1f, Random.Range(minEnergy, maxEnergy), Color.white);
        }

        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color)
        {
            if (energy > 0) itsParticles.Add(new Particle { position = pos, velocity = velocity, energy = energy, size = size, color = color });
        }

        /// <summary>Advances its particles t seconds.</summary>
        public void Simulate(float t) => Advance(t);

        internal void Advance(float t)
        {
            if (emit)
            {
                itsEmissionDue += Random.Range(minEmission, maxEmission) * t;
                var theCount = (int)itsEmissionDue;
                itsEmissionDue -= theCount;
                Emit(theCount);
            }
            var theTargets = GetComponent<WorldParticleCollider>() != null ? Physics.Targets(gameObject) : new Collider[0];
            for (var i = itsParticles.Count - 1; i >= 0; i--)
            {
                var p = itsParticles[i];
                var theFrom = p.position;
                p.position += p.velocity * t;
                p.energy -= t;
                var theHit = Physics.ParticleHit(theTargets, theFrom, p.position);
                if (p.energy <= 0 || theHit != null) itsParticles.RemoveAt(i);
                else itsParticles[i] = p;
                if (theHit != null) theHit.gameObject.SendMessage("OnParticleCollision", gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal override void CopySettings(Component source)
        {
            var s = (ParticleEmitter)source;
            (emit, minEnergy, maxEnergy, minEmission, maxEmission, worldVelocity, rndVelocity) =
                (s.emit, s.minEnergy, s.maxEnergy, s.minEmission, s.maxEmission, s.worldVelocity, s.rndVelocity);
        }
    }

    public class ParticleAnimator : Component
    {
        Color[] itsColors = { Color.white, Color.white, Color.white, Color.white, Color.white };

        /// <summary>Five colours over a particle's life; reading gives a copy.</summary>
        public Color[] colorAnimation
        {
            get => (Color[])itsColors.Clone();
            set => itsColors = (Color[])value.Clone();
        }

        internal override void CopySettings(Component source) => colorAnimation = ((ParticleAnimator)source).colorAnimation;
    }

    /// <summary>Makes its object's emitter's particles hit colliders.</summary>
    public class WorldParticleCollider : Component { }
}
