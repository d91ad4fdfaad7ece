// Stand-in for the Unity engine (a host that is not rebuilt here): the engine's own components. Nothing is
// drawn, heard or simulated: each keeps the values set on it and the state its calls change.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine {
    public class Renderer : Component {
        MaterialPropertyBlock propertyBlock;

        public bool enabled { get; set; } = true;
        public Material[] materials { get; set; } = new Material[0];
        public bool receiveShadows { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        public void SetPropertyBlock(MaterialPropertyBlock properties) {
            propertyBlock = properties;
        }
    }

    /// <summary>Renders nothing; keeps its orthographic size.</summary>
    public sealed class Camera : Behaviour {
        public float orthographicSize { get; set; } = 5f;
    }

    public class MeshRenderer : Renderer {
    }

    public class ParticleSystemRenderer : Renderer {
    }

    public sealed class MeshFilter : Component {
        public Mesh sharedMesh { get; set; }
    }

    public class Collider : Component {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class AudioBehaviour : Behaviour {
    }

    /// <summary>Plays nothing: a clip "plays" for its length, or until Stop when it loops; the log tells which.</summary>
    public sealed class AudioSource : AudioBehaviour {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public bool isPlaying {
            get { return playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); }
        }

        /// <summary>Tells the log what would be heard, and how loud (volume 0: nothing).</summary>
        public void Play() {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
            if (clip != null)
                Debug.Log("AudioSource " + gameObject.name + " plays " + clip.name + " at volume " + volume);
        }

        public void Stop() {
            playing = false;
        }
    }

    public enum ParticleSystemStopBehavior {
        StopEmittingAndClear = 0,
        StopEmitting = 1
    }

    /// <summary>Simulates nothing; keeps its settings and whether it plays.</summary>
    public sealed class ParticleSystem : Component {
        float duration = 5f;
        bool looping = true;
        MinMaxCurve startDelay;

        public bool isPlaying { get; private set; }

        public MainModule main {
            get { return new MainModule(this); }
        }

        public void Play() {
            isPlaying = true;
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) {
            isPlaying = false;
        }

        public struct MainModule {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) {
                this.system = system;
            }

            public bool loop {
                get { return system.looping; }
                set { system.looping = value; }
            }

            public float duration {
                get { return system.duration; }
                set { system.duration = value; }
            }

            public MinMaxCurve startDelay {
                get { return system.startDelay; }
                set { system.startDelay = value; }
            }
        }

        public struct MinMaxCurve {
            public float constant { get; set; }

            public MinMaxCurve(float constant) {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant) {
                return new MinMaxCurve(constant);
            }
        }
    }
}

namespace UnityEngine.Rendering {
    public enum ShadowCastingMode {
        Off = 0,
        On = 1
    }
}
