// Stand-in for the Android device bridge (AndroidJavaClass, AndroidJavaObject): no device here, so
// every call is recorded in Calls and printed; calls that return a Java object return a new stand-in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static List<string> Calls { get; } = new List<string>();

        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass))
            {
                Record("new", args);
            }
        }

        private AndroidJavaObject(string className, bool result)
        {
            this.className = className;
        }

        internal static void Reset()
        {
            Calls.Clear();
        }

        protected void Record(string member, object[] args)
        {
            var call = className + "." + member + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
            Calls.Add(call);
            Console.WriteLine("[device] " + call);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Result<T>(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Result<T>(methodName);
        }

        /// <summary>
        /// A static field reads as its own name (the device's constants are not here).
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(string) ? (T)(object)fieldName : Result<T>(fieldName);
        }

        private T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(className + "." + member, true);
            }
            return default(T);
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
