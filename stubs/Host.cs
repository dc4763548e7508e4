// Host calls, not Unity API (the game's scripts never call them): what a host program such as the
// example or a test uses to run the stand-in engine: start a new scene, run frames, set input, press
// UI buttons and deliver a 2D physics contact. Also keeps the errors and one-shot sounds of the run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameSeconds = 1f / 30f;

        public static bool QuitRequested { get; internal set; }

        public static List<string> Errors { get; } = new List<string>();

        public static List<string> PlayedSounds { get; } = new List<string>();

        /// <summary>
        /// Starts an empty scene with everything reset; the save folder is persistentDataPath.
        /// </summary>
        public static void Begin(string persistentDataPath)
        {
            Scene.Reset();
            Time.Reset();
            Input.Reset();
            Physics2D.Reset();
            Resources.Reset();
            Social.Reset();
            AndroidJavaObject.Reset();
            Purchasing.StandInStore.Reset();
            Holoville.HOTween.HOTween.Reset();
            GoogleMobileAds.Api.BannerView.Reset();
            MobileNativeRateUs.Reset();
            Application.pendingScreenshots.Clear();
            Application.persistentDataPath = persistentDataPath;
            QuitRequested = false;
            Errors.Clear();
            PlayedSounds.Clear();
        }

        /// <summary>
        /// Every object of the scene, depth first in hierarchy order.
        /// </summary>
        public static IEnumerable<GameObject> Objects { get { return Scene.AllObjects(); } }

        /// <summary>
        /// One frame: Start, Update, tweens, coroutines, animations and particles, then the
        /// screenshots; the frame's key and button presses end with it.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.Advance(seconds);
            Scene.RunStarts();
            Scene.RunUpdates();
            Holoville.HOTween.HOTween.Step(Time.deltaTime);
            Scene.RunCoroutines();
            foreach (var component in Scene.Components.ToList())
            {
                if (component is Animation animation && animation.isActiveAndEnabled)
                {
                    animation.Advance(Time.deltaTime);
                }
                else if (component is ParticleSystem particles && particles.gameObject.activeInHierarchy)
                {
                    particles.Advance(Time.deltaTime);
                }
            }
            Application.WriteScreenshots();
            Input.EndFrame();
        }

        /// <summary>
        /// Frames of FrameSeconds until the given real time has passed.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1E-4f && !QuitRequested; t += FrameSeconds)
            {
                Frame(FrameSeconds);
            }
        }

        /// <summary>
        /// A finger goes down at a screen point, or drags there when already down.
        /// </summary>
        public static void Press(Vector3 screenPoint)
        {
            var position = new Vector2(screenPoint.x, screenPoint.y);
            bool began = !Input.touch.HasValue;
            Input.touch = new Touch { position = position, phase = began ? TouchPhase.Began : TouchPhase.Moved };
            Input.mousePosition = new Vector3(position.x, position.y, 0f);
            Input.mouseDown |= began;
            Input.mouseHeld = true;
        }

        public static void Release()
        {
            if (Input.touch.HasValue)
            {
                var t = Input.touch.Value;
                t.phase = TouchPhase.Ended;
                Input.touch = t;
            }
            Input.mouseHeld = false;
            Input.mouseUp = true;
        }

        public static void Key(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void Click(Button button)
        {
            button.OnPointerClick(new PointerEventData());
        }

        public static void ButtonDown(Button button)
        {
            button.OnPointerDown(new PointerEventData());
        }

        public static void ButtonUp(Button button)
        {
            button.OnPointerUp(new PointerEventData());
        }

        /// <summary>
        /// Delivers a contact between two enabled 2D colliders on active objects that do not ignore
        /// each other: OnTriggerEnter2D when either is a trigger, else OnCollisionEnter2D, to the
        /// scripts on both objects.
        /// </summary>
        public static bool Contact(Collider2D a, Collider2D b)
        {
            if (a == null || b == null || !a.isActiveAndEnabled || !b.isActiveAndEnabled || Physics2D.GetIgnoreCollision(a, b))
            {
                return false;
            }
            if (a.isTrigger || b.isTrigger)
            {
                Scene.SendMessage(a.gameObject, "OnTriggerEnter2D", b, false);
                Scene.SendMessage(b.gameObject, "OnTriggerEnter2D", a, false);
            }
            else
            {
                Scene.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D(b), false);
                Scene.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D(a), false);
            }
            return true;
        }

        public static void ReportError(string message)
        {
            Errors.Add(message);
            Console.Error.WriteLine("error: " + message);
        }
    }
}
