// Stand-in for the Unity engine's Android bridge: AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy
// and AndroidJavaException. Calls are routed by Java class name to the C# stand-ins of the phone's Java
// side (stubs/Phone, see Phone.JavaClasses): static members for CallStatic/GetStatic, instance members
// for Call on objects the stand-ins return. A Java object passed or returned is an AndroidJavaObject
// wrapping a stand-in instance.
using System;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        readonly Type standIn;
        internal readonly object instance;

        // A class object (AndroidJavaClass): static access only. An unknown class is not found.
        internal AndroidJavaObject(string className, bool isClass)
        {
            this.className = className;
            standIn = Phone.JavaClasses.Find(className) ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        // Wraps an object that a stand-in handed back.
        internal AndroidJavaObject(object wrapped)
        {
            instance = wrapped;
            standIn = wrapped.GetType();
            className = Phone.JavaClasses.NameOf(standIn);
        }

        public void Call(string methodName, params object[] args) => InvokeMethod(methodName, args, false);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => Bridge.ConvertResult<ReturnType>(InvokeMethod(methodName, args, false));
        public void CallStatic(string methodName, params object[] args) => InvokeMethod(methodName, args, true);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => Bridge.ConvertResult<ReturnType>(InvokeMethod(methodName, args, true));
        public FieldType GetStatic<FieldType>(string fieldName) => Bridge.ConvertResult<FieldType>(Member(fieldName, true).GetValue(null));
        public void Dispose() { }

        object InvokeMethod(string methodName, object[] args, bool isStatic)
        {
            args = args ?? new object[0];
            if (isStatic || instance != null)
                foreach (MethodInfo m in standIn.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance)))
                    if (m.Name == methodName && Bridge.TryConvertArgs(m.GetParameters(), args, out object[] converted))
                        return m.Invoke(isStatic ? null : instance, BindingFlags.DoNotWrapExceptions, null, converted, CultureInfo.InvariantCulture);
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static " : "") + "method with name='"
                + methodName + "' and " + args.Length + " arguments in class " + className);
        }

        // A public property of the stand-in stands for a Java field.
        PropertyInfo Member(string name, bool isStatic) =>
            standIn.GetProperty(name, BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance))
            ?? throw new AndroidJavaException("java.lang.NoSuchFieldError: no " + (isStatic ? "static " : "") + "field with name='" + name + "' in class " + className);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    // A C# object that implements a Java interface; the phone side calls it through Invoke.
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) => this.javaInterface = javaInterface;

        // Calls the C# method of that name (any access level) on this proxy.
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            for (Type t = GetType(); t != typeof(AndroidJavaProxy); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && Bridge.TryConvertArgs(m.GetParameters(), args, out object[] converted))
                    {
                        object result = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, converted, CultureInfo.InvariantCulture);
                        return result == null ? null : result as AndroidJavaObject ?? new AndroidJavaObject(result);
                    }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: No such proxy method: " + GetType().Name + "." + methodName + " (" + javaInterface + ")");
        }
    }

    // Argument and result conversions between C# callers and the Java-side stand-ins.
    internal static class Bridge
    {
        internal static object Unwrap(object value) => value is AndroidJavaObject o && o.instance != null ? o.instance : value;

        internal static bool TryConvertArgs(ParameterInfo[] ps, object[] args, out object[] converted)
        {
            converted = new object[args.Length];
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < args.Length; i++)
            {
                Type p = ps[i].ParameterType;
                object a = args[i] == null || p.IsInstanceOfType(args[i]) ? args[i] : Unwrap(args[i]);
                if (a == null ? p.IsValueType : !(p.IsInstanceOfType(a) || (p.IsPrimitive && a.GetType().IsPrimitive))) return false;
                converted[i] = a == null || p.IsInstanceOfType(a) ? a : Convert.ChangeType(a, p, CultureInfo.InvariantCulture);
            }
            return true;
        }

        internal static T ConvertResult<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(value as AndroidJavaObject ?? new AndroidJavaObject(value));
            if (value is T t) return t;
            return (T)Convert.ChangeType(Unwrap(value), typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
