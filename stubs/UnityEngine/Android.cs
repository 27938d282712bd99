// Stand-in for the Unity engine's Android bridge. The Java side is played by handlers that the
// host registers by class and member name (AndroidJavaObject.Register, not a Unity API); a call
// with no handler fails as a missing Java method does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message)
            : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private static readonly Dictionary<string, Func<AndroidJavaObject, object[], object>> _handlers = new Dictionary<string, Func<AndroidJavaObject, object[], object>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        /// <summary>The Java class this object is of.</summary>
        public string className { get; }

        /// <summary>Not a Unity API: the host plays a Java method or field; the handler gets the object and the arguments.</summary>
        public static void Register(string className, string member, Func<AndroidJavaObject, object[], object> handler)
        {
            _handlers[className + "." + member] = handler;
        }

        /// <summary>Not a Unity API: forgets every handler.</summary>
        public static void ClearHandlers()
        {
            _handlers.Clear();
        }

        private object Java(string member, object[] args)
        {
            if (!_handlers.TryGetValue(className + "." + member, out var handler))
            {
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no method or field " + member + " in class " + className);
            }
            return handler(this, args ?? new object[0]);
        }

        public void Call(string methodName, params object[] args)
        {
            Java(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Java(methodName, args);
        }

        public T Get<T>(string fieldName)
        {
            return (T)Java(fieldName, null);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Java(fieldName, null);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
