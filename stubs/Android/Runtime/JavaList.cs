// Stand-in for Mono.Android's JavaList<T>: a managed view of a java.util.List held in the JNI stand-in's table.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
	public class JavaList<T> : Java.Lang.Object, IList<T>
	{
		public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Every read and write goes to the Java list itself, not to a copy.
		IList List {
			get { return (IList) JNIEnv.Target (Handle); }
		}

		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			return GetObject<JavaList<T>> (handle, transfer);
		}

		public static IntPtr ToLocalJniHandle (IList<T> items)
		{
			if (items == null)
				return IntPtr.Zero;
			return JNIEnv.NewRef (items is JavaList<T> list ? JNIEnv.Target (list.Handle) : new List<T> (items));
		}

		public T this [int index] {
			get { return (T) List [index]; }
			set { List [index] = value; }
		}

		public int Count => List.Count;
		public bool IsReadOnly => List.IsReadOnly;
		public void Add (T item) => List.Add (item);
		public void Clear () => List.Clear ();
		public bool Contains (T item) => List.Contains (item);
		public void CopyTo (T [] array, int arrayIndex) => List.CopyTo (array, arrayIndex);
		public int IndexOf (T item) => List.IndexOf (item);
		public void Insert (int index, T item) => List.Insert (index, item);
		public void RemoveAt (int index) => List.RemoveAt (index);

		public bool Remove (T item)
		{
			int index = List.IndexOf (item);
			if (index >= 0)
				List.RemoveAt (index);
			return index >= 0;
		}

		public IEnumerator<T> GetEnumerator ()
		{
			foreach (object item in List)
				yield return (T) item;
		}

		IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
	}
}
