// Stand-in for the Java side of Mono.Android (Java.Lang, Java.Interop, Android.Runtime): there is no
// Java VM here. A "handle" is a number that names a managed peer, classes and method ids are names
// handed out by JNIEnv, and a call into the Java side does what the plain Java class would do for a
// method with no body of its own: nothing, and false or 0 when it answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject
    {
        string ToString();
    }

    public class Object : IJavaObject, IDisposable
    {
        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle { get; private set; }

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
            JNIEnv.Peers[value] = this;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => GetObject<T>(handle, transfer);

        /// <summary>
        /// A handle that names no registered peer gives null in this stub, unlike Mono.Android,
        /// which makes a new peer for a live handle.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class =>
            handle != IntPtr.Zero && JNIEnv.Peers.TryGetValue(handle, out var peer) ? peer as T : null;

        public void Dispose()
        {
            if (Handle != IntPtr.Zero)
                JNIEnv.Peers.Remove(Handle);
            Handle = IntPtr.Zero;
        }
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value) : base(JNIEnv.NewHandle(), JniHandleOwnership.TransferLocalRef)
        {
            this.value = value;
        }

        public override string ToString() => value;
    }
}

namespace Android.Runtime
{
    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public struct JValue
    {
        public readonly object Value;

        public JValue(IJavaObject value) { Value = value; }
        public JValue(bool value) { Value = value; }
        public JValue(int value) { Value = value; }
        public JValue(float value) { Value = value; }
        public JValue(IntPtr value) { Value = value; }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// The delegate comes back as it was given, with no wrapper around it, unlike Mono.Android,
        /// which wraps it so that exceptions are handled at the boundary with Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class Extensions
    {
        /// <summary>
        /// This is a plain C# cast, which throws InvalidCastException when the instance is not
        /// already a TResult, unlike Mono.Android, which checks the cast on the Java side and can
        /// make a new peer of TResult for the same handle.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }

    public static class JNIEnv
    {
        internal static readonly Dictionary<IntPtr, Java.Lang.Object> Peers = new();
        static readonly Dictionary<string, IntPtr> names = new();
        static long last;

        internal static IntPtr NewHandle() => new IntPtr(System.Threading.Interlocked.Increment(ref last));

        static IntPtr Name(string name)
        {
            lock (names)
            {
                if (!names.TryGetValue(name, out var id))
                    names[name] = id = NewHandle();
                return id;
            }
        }

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = Name(classname);
            return cachedJniClassHandle;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Name(kls + "." + name + signature);

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] parameters) => NewHandle();

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] parameters) => NewHandle();

        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] parameters) { }

        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] parameters) { }

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => false;

        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => false;

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) { }

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) { }
    }
}

namespace Java.Interop
{
    /// <summary>
    /// Maps Java class names to managed types through the packages each binding assembly registers
    /// from its __TypeRegistrations class, which the runtime calls on the first lookup.
    /// </summary>
    public static class TypeManager
    {
        static readonly Dictionary<string, Converter<string, Type>> packages = new();
        static bool loaded;

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            for (int i = 0; i < packages.Length; i++)
                TypeManager.packages[packages[i]] = lookups[i];
        }

        public static string LookupTypeMapping(string[] mappings, string javaType) =>
            mappings.Where(m => m.StartsWith(javaType + ":", StringComparison.Ordinal)).Select(m => m.Substring(javaType.Length + 1)).FirstOrDefault();

        /// <summary>The managed type bound to a Java class name such as "com/example/Foo", or null.</summary>
        public static Type GetJavaToManagedType(string javaType)
        {
            lock (packages)
            {
                if (!loaded)
                {
                    loaded = true;
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                        assembly.GetType("Java.Interop.__TypeRegistrations")?.GetMethod("RegisterPackages", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
                }
                int slash = javaType.LastIndexOf('/');
                return slash > 0 && packages.TryGetValue(javaType.Substring(0, slash), out var lookup) ? lookup(javaType) : null;
            }
        }
    }
}
