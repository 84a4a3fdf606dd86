// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject: a Java class name is the full name of a C# type
// (the device stand-ins in Android/); calls reach its public members by name through reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
        readonly Type m_type;
        readonly object m_object;

        internal AndroidJavaObject(Type type, object obj)
        {
            m_type = type;
            m_object = obj;
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args)); }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo field = m_type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (field == null) throw new MissingFieldException(m_type.FullName, fieldName);
            return Wrap<T>(field.GetValue(null));
        }

        object Invoke(string methodName, object[] args)
        {
            MethodInfo method = m_type.GetMethods(Members).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) throw new MissingMethodException(m_type.FullName, methodName);
            return method.Invoke(method.IsStatic ? null : m_object, args);
        }

        static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindType(className), null) { }

        static Type FindType(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(className);
                if (type != null) return type;
            }
            throw new TypeLoadException("AndroidJavaClass: no class " + className);
        }
    }
}
