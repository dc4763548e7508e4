// Stand-in for the HOTween tween library (Holoville.HOTween): tweens a named Vector3 or float
// property or field of an object over a duration in scaled time, advanced once a frame by the
// engine stand-in through HOTween.Step. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    /// <summary>
    /// Only two ease types exist in this stub, unlike HOTween, whose EaseType also has many others,
    /// such as elastic and bounce eases.
    /// </summary>
    public enum EaseType
    {
        Linear,
        EaseOutQuad
    }

    public class TweenParms
    {
        internal string propName;
        internal object endValue;
        internal EaseType ease = EaseType.EaseOutQuad;
        internal TweenDelegate.TweenCallback onUpdate;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string name, object endValue)
        {
            propName = name;
            this.endValue = endValue;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }

        public TweenParms OnUpdate(TweenDelegate.TweenCallback callback)
        {
            onUpdate = callback;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }
    }

    public class Tweener
    {
        private readonly object target;
        private readonly MemberInfo member;
        private readonly float duration;
        private readonly TweenParms parms;
        private readonly object from;
        private readonly object to;
        // Shake only: swing period in seconds; 0 means a plain eased tween.
        private readonly float shakePeriod;
        private float elapsed;

        internal bool killed;

        public bool isComplete { get; private set; }

        internal Tweener(object target, float duration, TweenParms parms, bool shake, float period)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            if (parms == null || parms.propName == null) throw new ArgumentException("TweenParms has no Prop");
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            member = FindMember(target.GetType(), parms.propName);
            Type type = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
            object given = type == typeof(float) ? Convert.ToSingle(parms.endValue) : parms.endValue;
            // Only float and Vector3 members can be tweened here, and any other type throws,
            // unlike HOTween, which also tweens types such as Color, int, Vector2 and Quaternion.
            if (type != typeof(float) && !(type == typeof(UnityEngine.Vector3) && given is UnityEngine.Vector3))
                throw new ArgumentException("HOTween stand-in tweens only float and Vector3 members, not " + type.Name + " " + parms.propName);
            object current = Get();
            // A shake runs from the given value back to the member's current one.
            from = shake ? given : current;
            to = shake ? current : given;
            shakePeriod = shake ? Math.Max(period, 0.0001f) : 0f;
        }

        public void Kill()
        {
            killed = true;
        }

        internal bool Done { get { return killed || isComplete; } }

        internal void Advance(float deltaTime)
        {
            if (Done) return;
            elapsed += deltaTime;
            float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            if (t >= 1f)
            {
                Set(to);
                if (parms.onUpdate != null) parms.onUpdate();
                if (killed) return;
                isComplete = true;
                if (parms.onComplete != null) parms.onComplete();
                return;
            }
            float k;
            if (shakePeriod > 0f)
                // Offset from the end decays linearly to nothing while swinging with the period.
                k = (1f - t) * (float)Math.Cos(2.0 * Math.PI * elapsed / shakePeriod);
            else
                k = 1f - Eased(parms.ease, t);
            // k is the share of the start's offset from the end that remains.
            Set(Blend(k));
            if (parms.onUpdate != null) parms.onUpdate();
        }

        private object Blend(float k)
        {
            if (to is float)
            {
                float a = (float)from, b = (float)to;
                return b + (a - b) * k;
            }
            UnityEngine.Vector3 va = (UnityEngine.Vector3)from, vb = (UnityEngine.Vector3)to;
            return new UnityEngine.Vector3(vb.x + (va.x - vb.x) * k, vb.y + (va.y - vb.y) * k, vb.z + (va.z - vb.z) * k);
        }

        private static float Eased(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.EaseOutQuad: return t * (2f - t);
                default: return t;
            }
        }

        private object Get()
        {
            return member is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)member).GetValue(target);
        }

        private void Set(object value)
        {
            if (member is PropertyInfo p) p.SetValue(target, value);
            else ((FieldInfo)member).SetValue(target, value);
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) return p;
                FieldInfo f = t.GetField(name, flags);
                if (f != null) return f;
            }
            throw new ArgumentException("No property or field " + name + " on " + type.Name);
        }
    }

    public static class HOTween
    {
        private static readonly List<Tweener> running = new List<Tweener>();

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            return Add(new Tweener(target, duration, parms, false, 0f));
        }

        public static Tweener Shake(object target, float duration, TweenParms parms, float amplitude, float period)
        {
            // amplitude is accepted for the callers; the swing size is the given value's offset.
            return Add(new Tweener(target, duration, parms, true, period));
        }

        private static Tweener Add(Tweener tweener)
        {
            running.Add(tweener);
            return tweener;
        }

        /// <summary>Advances every tween that existed when the step began (deltaTime in scaled time).</summary>
        internal static void Step(float deltaTime)
        {
            Tweener[] now = running.ToArray();
            foreach (Tweener tweener in now)
            {
                tweener.Advance(deltaTime);
            }
            running.RemoveAll(x => x.Done);
        }

        /// <summary>Drops every running tween (a new scene or host).</summary>
        internal static void Reset()
        {
            foreach (Tweener tweener in running) tweener.killed = true;
            running.Clear();
        }
    }
}
