// Stand-in for the Unity engine's built-in components the scripts use: Renderer and Material (no
// renderer is rebuilt: only the values the scripts set and read), Sprite, Animation with named clips
// and events, Animator, ParticleSystem, AudioSource (no sound device) and TextMesh. Written from what
// the game's scripts call; time advances with the host's frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    /// <summary>
    /// Keeps the colours and texture placements set on it; a property exists once it is set.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            name = shader == null ? "Material" : shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
            foreach (var pair in source.properties)
            {
                properties[pair.Key] = pair.Value;
            }
        }

        public bool HasProperty(string propertyName)
        {
            return properties.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color value)
        {
            properties[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            object value;
            return properties.TryGetValue(propertyName, out value) && value is Color ? (Color)value : default(Color);
        }

        public void SetTextureScale(string propertyName, Vector2 scale)
        {
            properties[propertyName + "_Scale"] = scale;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            properties[propertyName + "_Offset"] = offset;
        }
    }

    /// <summary>
    /// Reading material gives this renderer its own copy of the shared material the first time.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        private Material shared;
        [NonSerialized]
        private bool ownCopy;

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; ownCopy = false; }
        }

        public Material material
        {
            get
            {
                if (!ownCopy && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    ownCopy = true;
                }
                return shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    /// <summary>
    /// A clip without curves (the only kind here) lasts a short placeholder length.
    /// </summary>
    public class AnimationClip : Object
    {
        public const float PlaceholderLength = 0.25f;
        private readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();

        public bool legacy;
        public WrapMode wrapMode;

        public float length { get { return PlaceholderLength; } }

        public AnimationEvent[] events { get { return clipEvents.ToArray(); } }

        public void AddEvent(AnimationEvent animationEvent)
        {
            clipEvents.Add(animationEvent);
        }
    }

    /// <summary>
    /// Plays one named clip at a time; a clip that is not looping stops at its end. Events are sent
    /// to the scripts on this object when the playing time passes them.
    /// </summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        private Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        [NonSerialized]
        private string playing;
        [NonSerialized]
        private float playTime;

        public void AddClip(AnimationClip newClip, string newName)
        {
            clips = new Dictionary<string, AnimationClip>(clips);
            clips[newName] = newClip;
        }

        public AnimationClip GetClip(string clipName)
        {
            AnimationClip found;
            return clips.TryGetValue(clipName, out found) ? found : null;
        }

        public bool Play()
        {
            var name = clips.FirstOrDefault(p => p.Value == clip).Key;
            if (name == null)
            {
                Host.ReportError("Animation on " + gameObject.name + " has no default clip");
                return false;
            }
            return Play(name);
        }

        /// <summary>
        /// A clip already playing goes on without rewinding, as in Unity.
        /// </summary>
        public bool Play(string animation)
        {
            if (!clips.ContainsKey(animation))
            {
                Host.ReportError("The animation state " + animation + " could not be played because it couldn't be found! (" + gameObject.name + ")");
                return false;
            }
            if (playing != animation)
            {
                playing = animation;
                playTime = 0f;
            }
            return true;
        }

        public bool isPlaying { get { return playing != null; } }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }

        internal void Advance(float deltaTime)
        {
            if (playing == null || deltaTime <= 0f)
            {
                return;
            }
            var name = playing;
            var current = clips[name];
            float from = playTime;
            playTime += deltaTime;
            foreach (var e in current.events)
            {
                float at = Math.Min(e.time, current.length);
                if (at >= from && (at < playTime || playTime >= current.length))
                {
                    Scene.SendMessage(gameObject, e.functionName, null, true);
                }
            }
            if (playing == name && playTime >= current.length)
            {
                if (current.wrapMode == WrapMode.Loop)
                {
                    playTime %= current.length;
                }
                else
                {
                    playing = null;
                }
            }
        }
    }

    /// <summary>
    /// Nothing is drawn, so playing and stopping change nothing the game reads.
    /// </summary>
    public class Animator : Behaviour
    {
        public void Play(int stateNameHash)
        {
        }

        public void Stop()
        {
        }
    }

    /// <summary>
    /// Plays for a placeholder duration after Play; no particles are drawn.
    /// </summary>
    public class ParticleSystem : Component
    {
        public const float PlaceholderDuration = 0.3f;
        public Color startColor = Color.white;
        [NonSerialized]
        private float remaining;

        public bool isPlaying { get { return remaining > 0f; } }

        public void Play()
        {
            remaining = PlaceholderDuration;
        }

        internal void Advance(float deltaTime)
        {
            remaining -= deltaTime;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// No sound device: playing is kept as state and each one-shot is logged for the host.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        [NonSerialized]
        private bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            Host.PlayedSounds.Add(oneShot == null ? name : oneShot.name);
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }
}
