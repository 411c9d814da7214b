// Stand-in for the Unity engine's built-in components and assets the scripts use: Camera,
// Rigidbody with a small wheel-physics step, colliders, audio, particles, renderers, Animator,
// Texture2D and Sprite. Nothing is drawn or heard; each keeps the state the scripts read back.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class Projector : Behaviour { }

    public class Renderer : Component
    {
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider { }

    public struct WheelFrictionCurve
    {
        public float stiffness { get; set; }
    }

    public class WheelCollider : Collider
    {
        public float radius { get; set; } = 0.4f;
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        public float rpm { get; internal set; }
        public WheelFrictionCurve forwardFriction { get; set; } = new WheelFrictionCurve { stiffness = 1 };
        public WheelFrictionCurve sidewaysFriction { get; set; } = new WheelFrictionCurve { stiffness = 1 };

        /// <summary>There is no ground to leave: a wheel under a body is always on it.</summary>
        public bool isGrounded
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return true;
                return false;
            }
        }
    }

    public class Rigidbody : Component
    {
        const float wheelBase = 2.5f;

        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1000f;

        /// <summary>
        /// Moves a non-kinematic body by its velocity. Its wheels' motor and brake torques (scaled by
        /// forward grip) change its forward speed, their steer angle turns it, and they report rpm.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) return;
            var wheels = GetComponentsInChildren<WheelCollider>();
            if (wheels.Length > 0)
            {
                float speed = Vector3.Dot(velocity, transform.forward);
                float drive = 0, brake = 0, steer = 0, grip = 0;
                int steering = 0;
                foreach (var w in wheels)
                {
                    float forwardGrip = Math.Max(0f, w.forwardFriction.stiffness);
                    drive += w.motorTorque * forwardGrip / (w.radius * mass);
                    brake += w.brakeTorque * forwardGrip / (w.radius * mass);
                    grip += Math.Max(0f, w.sidewaysFriction.stiffness);
                    if (w.steerAngle != 0) { steer += w.steerAngle; steering++; }
                }
                speed = Mathf.MoveTowards(speed + drive * dt, 0f, brake * dt);
                if (steering > 0)
                {
                    float yawRate = speed * (float)Math.Tan(steer / steering * Mathf.Deg2Rad) / wheelBase;
                    float turn = yawRate * Mathf.Rad2Deg * dt * Math.Min(1f, grip / wheels.Length);
                    transform.rotation = Quaternion.AngleAxis(turn, Vector3.up) * transform.rotation;
                }
                velocity = transform.forward * speed;
                foreach (var w in wheels) w.rpm = speed / (2f * (float)Math.PI * w.radius) * 60f;
            }
            transform.position += velocity * dt;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        AudioClip playing;
        bool oneShot;
        float startedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float time { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float dopplerLevel { get; set; } = 1f;

        public bool isPlaying => playing != null && ((loop && !oneShot) || Time.time - startedAt < playing.length);

        public void Play() => Begin(clip, false);
        public void PlayOneShot(AudioClip clip) => Begin(clip, true);
        public void Stop() => playing = null;
        public void Pause() => playing = null;

        void Begin(AudioClip c, bool once)
        {
            playing = c;
            oneShot = once;
            startedAt = Time.time;
        }
    }

    public class ParticleSystem : Component
    {
        float startedAt = float.NegativeInfinity;

        /// <summary>How long one play lasts, in seconds.</summary>
        public float duration = 1f;

        public bool isPlaying => Time.time - startedAt < duration;
        public bool isStopped => !isPlaying;
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = float.NegativeInfinity;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last passed to Play.</summary>
        public string stateName { get; private set; } = "";

        public void Play(string stateName) => this.stateName = stateName;
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>Nothing is drawn, so the sprite keeps only the part of the texture it shows.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
    }
}
