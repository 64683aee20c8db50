// Stand-in for Mono.Android's Java.Lang.Object and IJavaObject: the base of every bound Java type.
using System;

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
		public Object ()
		{
		}

		public IntPtr Handle { get; protected set; }
	}
}
