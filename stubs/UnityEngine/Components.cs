// Plain stand-in for the Unity engine: the built-in components the scripts use (Animator,
// NavMeshAgent, colliders, AudioSource, ParticleSystem, Camera) and small engine types. There is no
// renderer, physics engine, navigation mesh or sound device: each does only what the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;
        public float speed = 1f;

        /// <summary>The speed at which the clip of each State value moves the body, as the scene's animator controller sets it; a State not listed has a still clip.</summary>
        public readonly Dictionary<int, float> clipSpeeds = new Dictionary<int, float>();

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }

        /// <summary>Root motion: the body moves forward at the speed of the clip that the State plays.</summary>
        public Vector3 deltaPosition
        {
            get { return transform.forward * (clipSpeeds.TryGetValue(GetInteger("State"), out float clip) ? clip : 0f) * speed * Time.deltaTime; }
        }
    }

    /// <summary>Moves straight to its destination at speed each frame, facing the way it goes while it moves.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float baseOffset;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            if (step <= 0) return;
            Vector3 flat = new Vector3(way.x, 0, way.z);
            if (flat.magnitude > 1e-3f) transform.rotation = Quaternion.LookRotation(flat);
            if (way.magnitude <= step)
            {
                transform.position = destination.Value;
                destination = null;
            }
            else transform.position += way.normalized * step;
        }
    }

    /// <summary>A sphere of radius around its object's position.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count) { particleCount += count; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main { get { return Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

        /// <summary>Pinhole projection onto the screen, y up, z the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = Math.Abs(local.z) < 1e-5f ? 1e-5f : local.z;
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector3(Screen.width / 2f + local.x * focal / depth, Screen.height / 2f + local.y * focal / depth, local.z);
        }
    }

    public class Texture : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }
}
