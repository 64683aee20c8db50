// Stand-in for Mono.Android's Android.Runtime attributes and JNI value types that the bindings use.
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector) : this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	// One JNI argument: a primitive or a reference handle.
	[StructLayout (LayoutKind.Sequential)]
	public struct JValue
	{
		internal readonly long j;

		public JValue (int value)
		{
			j = value;
		}

		public JValue (IntPtr value)
		{
			j = (long) value;
		}

		public JValue (IJavaObject value)
		{
			j = value == null ? 0 : (long) value.Handle;
		}
	}

	public static class JNINativeWrapper
	{
		// Java reaches managed code only through calls the stand-in makes itself, so the delegate serves as it is.
		public static Delegate CreateDelegate (Delegate dlg)
		{
			return dlg;
		}
	}

	public static class ResourceIdManager
	{
		// Library resource ids would be renumbered into the app's here; the stand-in has no library resources.
		public static void UpdateIdValues ()
		{
		}
	}
}
