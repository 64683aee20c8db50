// Stand-in for Mono.Android's Java.Lang.Object and IJavaObject: the base of every bound Java type.
using System;
using System.Reflection;
using Android.Runtime;

namespace Android.Runtime
{
	public interface IJavaObject
	{
		IntPtr Handle { get; }
	}
}

namespace Java.Lang
{
	public partial class Object : Android.Runtime.IJavaObject
	{
		IntPtr handle;
		bool peerOnly;

		// A managed-made object is its own Java object here: its handle is made when first asked for.
		public Object ()
		{
			peerOnly = true;
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			// A handle set already is the Java object that this one is built for (JNIEnv.CreateInstance): it stays.
			if (this.handle != IntPtr.Zero) {
				handle = this.handle;
				transfer = JniHandleOwnership.DoNotTransfer;
			}
			SetHandle (handle, transfer);
		}

		internal void Activate (IntPtr handle)
		{
			this.handle = handle;
		}

		public IntPtr Handle {
			get {
				if (handle == IntPtr.Zero && peerOnly)
					handle = JNIEnv.NewRef (this);
				return handle;
			}
			protected set { handle = value; peerOnly = false; }
		}

		protected virtual IntPtr ThresholdClass {
			get { return IntPtr.Zero; }
		}

		protected virtual Type ThresholdType {
			get { return typeof (Object); }
		}

		// Binds this wrapper to a Java object: it takes over a transferred reference, or keeps its own.
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			peerOnly = false;
			handle = value == IntPtr.Zero || transfer != JniHandleOwnership.DoNotTransfer ? value : JNIEnv.NewRef (JNIEnv.Target (value));
			if (handle != IntPtr.Zero)
				JNIEnv.SetPeer (JNIEnv.Target (handle), this);
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		// The managed wrapper of a Java object: the object itself, its peer, or a new wrapper of type T.
		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			if (handle == IntPtr.Zero)
				return null;
			object target = JNIEnv.Target (handle);
			T found = target as T ?? JNIEnv.GetPeer (target) as T;
			if (found != null) {
				if (transfer != JniHandleOwnership.DoNotTransfer)
					JNIEnv.DeleteLocalRef (handle);
				return found;
			}
			return (T) Activator.CreateInstance (typeof (T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { handle, transfer }, null);
		}
	}
}
