// Stand-in for Android.Views.View and ViewGroup: they hold id, visibility, background, children and handlers; no drawing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }

	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

	public enum WindowFeatures { NoTitle = 1 }

	public sealed class MotionEvent : Java.Lang.Object
	{
		internal MotionEvent(MotionEventActions action) { Action = action; }

		public MotionEventActions Action { get; }
	}

	public class View : Java.Lang.Object
	{
		public View(Context context) { Context = context; }

		public Context Context { get; }
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public Drawable Background { get; set; }
		public bool Pressed { get; set; }
		public ViewGroup Parent { get; internal set; }
		public bool IsAttachedToWindow { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public Resources Resources => Context.Resources;

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;

		public View FindViewById(int id) => FindViewTraversal(id);

		public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

		internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

		public void SetBackgroundResource(int resid) => Background = Drawable.FromResource(Context, resid);

		public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		/// <summary>A touch goes first to the Touch handlers; if none handles it, a finger lifted clicks.</summary>
		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (Touch != null)
			{
				var args = new TouchEventArgs(true, e);
				Touch(this, args);
				if (args.Handled)
					return true;
			}
			return OnTouchEvent(e);
		}

		public virtual bool OnTouchEvent(MotionEvent e)
		{
			if (Click == null)
				return false;
			if (e.Action == MotionEventActions.Up)
				PerformClick();
			return true;
		}

		/// <summary>
		/// This body is empty. Android's Measure calls OnMeasure and records a measured width and
		/// height.
		/// </summary>
		public void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
		}

		public void Layout(int l, int t, int r, int b)
		{
			// Changed counts only a new width or height. Android also counts a move to a new
			// position with the same size.
			bool changed = Width != r - l || Height != b - t;
			Width = r - l;
			Height = b - t;
			OnLayout(changed, l, t, r, b);
		}

		protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
		}

		protected virtual void OnAttachedToWindow()
		{
		}

		protected virtual void OnDetachedFromWindow()
		{
		}

		internal virtual void DispatchAttached(bool attached)
		{
			if (IsAttachedToWindow == attached)
				return;
			IsAttachedToWindow = attached;
			if (attached)
				OnAttachedToWindow();
			else
				OnDetachedFromWindow();
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
		}
	}

	/// <summary>
	/// A touch dispatched to a group goes only to the group's own Touch and Click handlers and
	/// never to its children, unlike Android's ViewGroup, which passes it on to the child under the
	/// finger.
	/// </summary>
	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public int ChildCount => children.Count;

		public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

		public void AddView(View child) => AddView(child, -1);

		public virtual void AddView(View child, int index)
		{
			if (child.Parent != null)
				throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.Parent = this;
			children.Insert(index < 0 ? children.Count : index, child);
			if (IsAttachedToWindow)
				child.DispatchAttached(true);
		}

		public void RemoveView(View child)
		{
			if (!children.Remove(child))
				return;
			child.Parent = null;
			child.DispatchAttached(false);
		}

		public void RemoveAllViews()
		{
			foreach (var child in children.ToArray())
				RemoveView(child);
		}

		internal override View FindViewTraversal(int id)
		{
			if (Id == id)
				return this;
			foreach (var child in children)
			{
				var found = child.FindViewTraversal(id);
				if (found != null)
					return found;
			}
			return null;
		}

		internal override void DispatchAttached(bool attached)
		{
			base.DispatchAttached(attached);
			foreach (var child in children)
				child.DispatchAttached(attached);
		}
	}

	public class TextureView : View
	{
		public TextureView(Context context) : base(context)
		{
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction { Done = 6 }
}
