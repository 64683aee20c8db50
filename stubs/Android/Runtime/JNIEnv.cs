// Stand-in for Mono.Android's JNIEnv: a JNI with no Java VM. It keeps a table of handles (strings, lists, Java
// objects, classes, method ids). A Java class is a .NET type that the Java side (e.g. stubs/AlipaySdk) registers
// under its JNI name; a method id runs that type's method of the same name and JNI signature. A managed subclass's
// Java object stands for its generated Java class (ACW): a virtual call of a bound method that the subclass overrides
// goes through the binding's callback to the override.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Android.Runtime
{
	public static class JNIEnv
	{
		sealed class JavaClass
		{
			public string Name;
			public Type Type;
		}

		sealed class MethodId
		{
			public string Name;
			public string Signature;
		}

		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object> ();
		static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<(Type, string, string, bool), MethodBase> methods = new Dictionary<(Type, string, string, bool), MethodBase> ();
		static readonly Dictionary<(Type, string, string, bool), IntPtr> methodIds = new Dictionary<(Type, string, string, bool), IntPtr> ();
		static readonly ConditionalWeakTable<object, Java.Lang.Object> peers = new ConditionalWeakTable<object, Java.Lang.Object> ();
		static readonly Dictionary<string, Type> primitives = new Dictionary<string, Type> {
			["V"] = typeof (void), ["Z"] = typeof (bool), ["I"] = typeof (int), ["J"] = typeof (long),
			["D"] = typeof (double), ["Ljava/lang/String;"] = typeof (string),
		};
		static long next = 0x1000;

		// Not in Mono.Android: the Java side puts each of its classes on the stand-in's class path here.
		public static void RegisterClass (string jniName, Type javaSide)
		{
			IntPtr handle = NewRef (new JavaClass { Name = jniName, Type = javaSide });
			lock (gate)
				classes [jniName] = handle;
		}

		internal static IntPtr NewRef (object target)
		{
			if (target == null)
				return IntPtr.Zero;
			lock (gate) {
				IntPtr handle = new IntPtr (next++);
				refs [handle] = target;
				return handle;
			}
		}

		internal static object Target (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (gate)
				if (refs.TryGetValue (handle, out object target))
					return target;
			throw new InvalidOperationException ("JNI ERROR: invalid handle 0x" + handle.ToString ("x"));
		}

		internal static void SetPeer (object target, Java.Lang.Object peer)
		{
			if (target != peer)
				peers.AddOrUpdate (target, peer);
		}

		internal static Java.Lang.Object GetPeer (object target)
		{
			return peers.TryGetValue (target, out Java.Lang.Object peer) ? peer : null;
		}

		public static void DeleteLocalRef (IntPtr handle)
		{
			lock (gate)
				refs.Remove (handle);
		}

		public static IntPtr NewString (string text)
		{
			return NewRef (text);
		}

		public static string GetString (IntPtr handle, JniHandleOwnership transfer)
		{
			string text = (string) Target (handle);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				DeleteLocalRef (handle);
			return text;
		}

		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle != IntPtr.Zero)
				return cachedJniClassHandle;
			lock (gate)
				if (!classes.TryGetValue (classname, out cachedJniClassHandle))
					throw new TypeLoadException ("java.lang.NoClassDefFoundError: " + classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			return GetMethodId (kls, name, signature, false);
		}

		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature)
		{
			return GetMethodId (kls, name, signature, true);
		}

		static IntPtr GetMethodId (IntPtr kls, string name, string signature, bool isStatic)
		{
			JavaClass cls = (JavaClass) Target (kls);
			var key = (cls.Type, name, signature, isStatic);
			Method (cls.Type, name, signature, isStatic);
			lock (gate) {
				if (!methodIds.TryGetValue (key, out IntPtr id)) {
					methodIds [key] = id = new IntPtr (next++);
					refs [id] = new MethodId { Name = name, Signature = signature };
				}
				return id;
			}
		}

		// The method of type (or the nearest base) with this Java name and signature; "<init>" is a constructor.
		static MethodBase Method (Type type, string name, string signature, bool isStatic)
		{
			var key = (type, name, signature, isStatic);
			lock (gate)
				if (methods.TryGetValue (key, out MethodBase cached))
					return cached;
			List<string> types = Descriptors (signature);
			string ret = types [types.Count - 1];
			types.RemoveAt (types.Count - 1);
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			MethodBase found = null;
			for (Type t = type; t != null && found == null; t = name == "<init>" ? null : t.BaseType) {
				IEnumerable<MethodBase> candidates = name == "<init>" ? t.GetConstructors (flags) : t.GetMethods (flags).Where (m => m.Name == name && Fits (ret, m.ReturnType));
				found = candidates.FirstOrDefault (m => m.GetParameters ().Length == types.Count && m.GetParameters ().Zip (types, (p, d) => Fits (d, p.ParameterType)).All (ok => ok));
			}
			if (found == null)
				throw new MissingMethodException ("java.lang.NoSuchMethodError: " + type.FullName + "." + name + signature);
			lock (gate)
				methods [key] = found;
			return found;
		}

		static List<string> Descriptors (string signature)
		{
			var list = new List<string> ();
			for (int i = 0; i < signature.Length; i++) {
				if (signature [i] == '(' || signature [i] == ')')
					continue;
				int start = i;
				while (signature [i] == '[')
					i++;
				if (signature [i] == 'L')
					i = signature.IndexOf (';', i);
				list.Add (signature.Substring (start, i - start + 1));
			}
			return list;
		}

		static bool Fits (string descriptor, Type type)
		{
			return primitives.TryGetValue (descriptor, out Type p) ? p == type : !type.IsValueType;
		}

		static object Invoke (object self, MethodBase method, string signature, JValue [] args)
		{
			List<string> types = Descriptors (signature);
			var values = new object [types.Count - 1];
			for (int i = 0; i < values.Length; i++) {
				long j = args [i].j;
				switch (types [i] [0]) {
				case 'Z': values [i] = j != 0; break;
				case 'I': values [i] = (int) j; break;
				case 'J': values [i] = j; break;
				case 'L': case '[': values [i] = Target (new IntPtr (j)); break;
				default: throw new NotSupportedException ("JNI argument type " + types [i]);
				}
			}
			return method.Invoke (self, BindingFlags.DoNotWrapExceptions, null, values, null);
		}

		// The callback that the connector named in a bound method's Register makes, if type (a managed subclass) overrides it.
		static Delegate Override (Type type, MethodId id)
		{
			foreach (MethodInfo m in type.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
				MethodInfo bound = m.GetBaseDefinition ();
				RegisterAttribute r = bound.GetCustomAttribute<RegisterAttribute> ();
				if (r != null && r.Name == id.Name && r.Signature == id.Signature && m.DeclaringType.GetCustomAttribute<RegisterAttribute> (false) == null)
					return (Delegate) bound.DeclaringType.GetMethod (r.Connector, BindingFlags.Static | BindingFlags.NonPublic).Invoke (null, null);
			}
			return null;
		}

		// A virtual call runs the method of the object's own class (a managed subclass's override through its callback),
		// a nonvirtual one the method of kls.
		static object Call (IntPtr jobject, IntPtr kls, IntPtr jmethod, JValue [] args)
		{
			MethodId id = (MethodId) Target (jmethod);
			object self = Target (jobject) ?? throw new NullReferenceException ("java.lang.NullPointerException: " + id.Name);
			if (kls == IntPtr.Zero && GetPeer (self) is Java.Lang.Object peer && Override (peer.GetType (), id) is Delegate callback) {
				List<string> types = Descriptors (id.Signature);
				var values = new List<object> { IntPtr.Zero, jobject };
				for (int i = 0; i < args.Length; i++)
					values.Add (types [i] == "Z" ? args [i].j != 0 : types [i] == "I" ? (int) args [i].j : types [i] == "J" ? args [i].j : (object) new IntPtr (args [i].j));
				object result = callback.DynamicInvoke (values.ToArray ());
				return types [types.Count - 1] [0] == 'L' ? Target ((IntPtr) result) : result;
			}
			Type type = kls == IntPtr.Zero ? self.GetType () : ((JavaClass) Target (kls)).Type;
			return Invoke (self, Method (type, id.Name, id.Signature, false), id.Signature, args);
		}

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms)
		{
			return NewRef (Call (jobject, IntPtr.Zero, jmethod, parms));
		}

		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			return NewRef (Call (jobject, jclass, jmethod, parms));
		}

		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms)
		{
			return (bool) Call (jobject, IntPtr.Zero, jmethod, parms);
		}

		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			return (bool) Call (jobject, jclass, jmethod, parms);
		}

		public static double CallDoubleMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms)
		{
			return (double) Call (jobject, IntPtr.Zero, jmethod, parms);
		}

		public static double CallNonvirtualDoubleMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			return (double) Call (jobject, jclass, jmethod, parms);
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms)
		{
			Call (jobject, IntPtr.Zero, jmethod, parms);
		}

		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			Call (jobject, jclass, jmethod, parms);
		}

		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			MethodId id = (MethodId) Target (jmethod);
			return NewRef (Invoke (null, Method (((JavaClass) Target (jclass)).Type, id.Name, id.Signature, true), id.Signature, parms));
		}

		// Java's new of type's Java class. A managed subclass's (its ACW) runs the bound base's constructor, then builds
		// the managed object on it: its handle is set before its constructor runs, as Mono.Android's activation does.
		public static IntPtr CreateInstance (Type type, string signature, params JValue [] constructorParameters)
		{
			IntPtr handle = StartCreateInstance (type, signature, constructorParameters);
			FinishCreateInstance (handle, signature, constructorParameters);
			if (type.GetCustomAttribute<RegisterAttribute> (false) == null) {
				var managed = (Java.Lang.Object) RuntimeHelpers.GetUninitializedObject (type);
				managed.Activate (handle);
				Invoke (managed, Method (type, "<init>", signature, false), signature, constructorParameters);
			}
			return handle;
		}

		public static bool IsSameObject (IntPtr ref1, IntPtr ref2)
		{
			return Target (ref1) == Target (ref2);
		}

		// Allocates the Java object, then runs its constructor on it, as Java's new and <init> do.
		public static IntPtr NewObject (IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			IntPtr handle = AllocObject (((JavaClass) Target (jclass)).Type);
			MethodId id = (MethodId) Target (jmethod);
			FinishCreateInstance (handle, id.Signature, parms);
			return handle;
		}

		// A managed subclass's Java object is one of the nearest bound Java class that it derives from.
		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue [] constructorParameters)
		{
			for (Type t = type; t != null; t = t.BaseType) {
				string name = t.GetCustomAttribute<RegisterAttribute> (false)?.Name;
				lock (gate)
					if (name != null && classes.TryGetValue (name, out IntPtr kls))
						return AllocObject (((JavaClass) refs [kls]).Type);
			}
			throw new TypeLoadException ("java.lang.NoClassDefFoundError: no Java class for " + type.FullName);
		}

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue [] constructorParameters)
		{
			object self = Target (instance);
			Invoke (self, Method (self.GetType (), "<init>", jniCtorSignature, false), jniCtorSignature, constructorParameters);
		}

		static IntPtr AllocObject (Type type)
		{
			return NewRef (RuntimeHelpers.GetUninitializedObject (type));
		}
	}
}
