// Stand-in for the Unity engine's scene and player loop: the object hierarchy, Awake/Start/Update,
// coroutines, script messages and Instantiate's cloning of an object tree (public and
// [SerializeField] fields copied, references into the cloned tree pointing at the clones).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Component> components = new List<Component>();
        private static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Reset()
        {
            roots.Clear();
            components.Clear();
            awoken.Clear();
            started.Clear();
            coroutines.Clear();
        }

        internal static IEnumerable<Component> Components { get { return components; } }

        internal static void AddRoot(GameObject go)
        {
            go.inScene = true;
            roots.Add(go);
        }

        internal static void Register(Component component)
        {
            components.Add(component);
        }

        /// <summary>
        /// Every object of the scene, depth first in hierarchy order.
        /// </summary>
        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (var root in roots.ToList())
            {
                foreach (var go in Subtree(root))
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transformComponent.children.ToList())
            {
                foreach (var sub in Subtree(child.gameObject))
                {
                    yield return sub;
                }
            }
        }

        internal static string PathOf(GameObject go)
        {
            var parent = go.transformComponent.parentTransform;
            return (parent == null ? string.Empty : PathOf(parent.gameObject)) + "/" + go.name;
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            var old = t.parentTransform;
            if (old != null)
            {
                old.children.Remove(t);
            }
            else
            {
                roots.Remove(t.gameObject);
            }
            t.parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(t);
            }
            else
            {
                AddRoot(t.gameObject);
            }
        }

        /// <summary>
        /// An object that became active in the hierarchy wakes its scripts, parents first; one that
        /// went inactive stops the coroutines of its scripts.
        /// </summary>
        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            // This method sends no OnEnable or OnDisable, unlike Unity, which sends them to the
            // scripts when their object becomes active or inactive in the hierarchy.
            bool isActive = go.activeInHierarchy;
            if (!wasActive && isActive)
            {
                AwakenTree(go);
            }
            else if (wasActive && !isActive)
            {
                foreach (var sub in Subtree(go))
                {
                    foreach (var mb in sub.components.OfType<MonoBehaviour>())
                    {
                        StopCoroutines(mb);
                    }
                }
            }
        }

        private static void AwakenTree(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (var component in go.components.ToList())
            {
                Awaken(component);
            }
            foreach (var child in go.transformComponent.children.ToList())
            {
                AwakenTree(child.gameObject);
            }
        }

        internal static void Awaken(Component component)
        {
            var mb = component as MonoBehaviour;
            if (mb != null && awoken.Add(mb))
            {
                Invoke(mb, "Awake", null);
            }
        }

        /// <summary>
        /// Start runs for every awake, enabled script on an active object before its first Update;
        /// scripts woken by a Start get theirs in the same pass.
        /// </summary>
        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                {
                    if (awoken.Contains(mb) && !started.Contains(mb) && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        started.Add(mb);
                        Invoke(mb, "Start", null);
                        any = true;
                    }
                }
            }
        }

        /// <summary>
        /// This loop calls only Update; Unity's player loop also calls FixedUpdate and LateUpdate
        /// on the scripts.
        /// </summary>
        internal static void RunUpdates()
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (started.Contains(mb) && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Invoke(mb, "Update", null);
                }
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null)
                {
                    break;
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>
        /// Calls a script's message method; an exception is reported and play goes on, as in Unity.
        /// </summary>
        internal static bool Invoke(MonoBehaviour mb, string name, object argument)
        {
            var method = FindMethod(mb.GetType(), name);
            if (method == null)
            {
                return false;
            }
            try
            {
                // The method's return value is dropped, so a Start declared to return IEnumerator
                // never runs its body here, whereas Unity runs such a Start as a coroutine.
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Host.ReportError(mb.GetType().Name + "." + name + ": " + e.InnerException);
            }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object argument, bool requireReceiver)
        {
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                received |= Invoke(mb, name, argument);
            }
            if (!received && requireReceiver)
            {
                Host.ReportError("SendMessage " + name + " has no receiver on " + go.name);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Host.ReportError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null)
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner).ToList())
            {
                StopCoroutine(co);
            }
        }

        /// <summary>
        /// Runs the coroutine until it yields something to wait for: null waits a frame,
        /// WaitForSeconds scaled time, a Coroutine its end; a yielded enumerator runs nested.
        /// </summary>
        private static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Host.ReportError("coroutine of " + co.owner.GetType().Name + ": " + e);
                    StopCoroutine(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                // Any other yielded value, such as an AsyncOperation or WaitForEndOfFrame, just
                // waits one frame in this stub, while Unity gives each of those its own wait (an
                // AsyncOperation until it is done, the end of the current frame).
                co.waitFor = current as Coroutine;
                co.resumeTime = current is WaitForSeconds wait ? Time.time + wait.seconds : -1f;
                co.resumeFrame = Time.frameCount + 1;
                return;
            }
            StopCoroutine(co);
        }

        internal static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done)
                {
                    continue;
                }
                bool ready = co.waitFor != null ? co.waitFor.done
                    : co.resumeTime >= 0f ? Time.time >= co.resumeTime - 1E-05f
                    : Time.frameCount >= co.resumeFrame;
                if (ready)
                {
                    Advance(co);
                }
            }
        }

        /// <summary>
        /// Clones the object's whole tree as a new root at the original's world place; an active
        /// clone is woken. Cloning a component returns the matching component of the clone.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            var component = original as Component;
            var source = original as GameObject ?? component.gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneObject(source, map);
            clone.name = source.name + "(Clone)";
            clone.transformComponent.localPosition = source.transformComponent.position;
            clone.transformComponent.localRotation = source.transformComponent.rotation;
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            AddRoot(clone);
            // Only Awake is sent to the clone here; Unity also calls OnEnable on the enabled
            // scripts of an active clone.
            AwakenTree(clone);
            return component == null ? clone : (Object)map[component];
        }

        private static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, false);
            clone.tag = source.tag;
            clone.activeSelfValue = source.activeSelfValue;
            map[source] = clone;
            foreach (var component in source.components)
            {
                Component copy;
                if (component is Transform t)
                {
                    if (t is RectTransform)
                    {
                        clone.AddComponent(typeof(RectTransform));
                    }
                    copy = clone.transformComponent;
                    t.CopyValuesTo(clone.transformComponent);
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(component.GetType(), true);
                    clone.Attach(copy);
                }
                map[component] = copy;
            }
            foreach (var child in source.transformComponent.children)
            {
                var childClone = CloneObject(child.gameObject, map);
                childClone.transformComponent.parentTransform = clone.transformComponent;
                clone.transformComponent.children.Add(childClone.transformComponent);
            }
            return clone;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            var engine = typeof(Scene).Assembly;
            for (var type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members))
                {
                    if (field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    if (type.Assembly != engine)
                    {
                        bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly;
                        if (!serialized || !IsSerializable(field.FieldType))
                        {
                            continue;
                        }
                    }
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray)
            {
                return IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }
            // Unity also serializes plain classes marked [Serializable], but this stub copies only
            // such structs, so a field of a serializable class type keeps whatever the new
            // instance's constructor gave it.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsValueType && type.IsDefined(typeof(SerializableAttribute), false));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
