// Stand-in for MR.Gestures: Forms elements that carry Tapped, DoubleTapped and Swiped events.
// No touch recognition here: the platform (or a test) raises a gesture through IGestureAwareElement.
using System;
using Xamarin.Forms;

namespace MR.Gestures
{
	public enum Direction
	{
		NotClear,
		Left,
		Right,
		Up,
		Down
	}

	public class BaseGestureEventArgs : EventArgs
	{
		public Point[] Touches { get; set; } = new Point[0];
		public Rectangle ViewPosition { get; set; }
	}

	public class TapEventArgs : BaseGestureEventArgs
	{
		public int NumberOfTaps { get; set; } = 1;
	}

	public class SwipeEventArgs : BaseGestureEventArgs
	{
		public Direction Direction { get; set; }
	}

	public interface IGestureAwareElement
	{
		void OnTapped(TapEventArgs e);
		void OnDoubleTapped(TapEventArgs e);
		void OnSwiped(SwipeEventArgs e);
	}

	/// <summary>
	/// Each of these five elements raises only Tapped, DoubleTapped and Swiped and has no command
	/// properties. MR.Gestures elements also offer commands such as TappedCommand, and further
	/// events such as LongPressed, Pinching and Panning.
	/// </summary>
	public class ListView : Xamarin.Forms.ListView, IGestureAwareElement
	{
		public ListView() { }
		public ListView(ListViewCachingStrategy strategy) : base(strategy) { }
		public event EventHandler<TapEventArgs> Tapped, DoubleTapped;
		public event EventHandler<SwipeEventArgs> Swiped;
		public void OnTapped(TapEventArgs e) => Tapped?.Invoke(this, e);
		public void OnDoubleTapped(TapEventArgs e) => DoubleTapped?.Invoke(this, e);
		public void OnSwiped(SwipeEventArgs e) => Swiped?.Invoke(this, e);
	}

	public class Grid : Xamarin.Forms.Grid, IGestureAwareElement
	{
		public event EventHandler<TapEventArgs> Tapped, DoubleTapped;
		public event EventHandler<SwipeEventArgs> Swiped;
		public void OnTapped(TapEventArgs e) => Tapped?.Invoke(this, e);
		public void OnDoubleTapped(TapEventArgs e) => DoubleTapped?.Invoke(this, e);
		public void OnSwiped(SwipeEventArgs e) => Swiped?.Invoke(this, e);
	}

	public class Image : Xamarin.Forms.Image, IGestureAwareElement
	{
		public event EventHandler<TapEventArgs> Tapped, DoubleTapped;
		public event EventHandler<SwipeEventArgs> Swiped;
		public void OnTapped(TapEventArgs e) => Tapped?.Invoke(this, e);
		public void OnDoubleTapped(TapEventArgs e) => DoubleTapped?.Invoke(this, e);
		public void OnSwiped(SwipeEventArgs e) => Swiped?.Invoke(this, e);
	}

	public class StackLayout : Xamarin.Forms.StackLayout, IGestureAwareElement
	{
		public event EventHandler<TapEventArgs> Tapped, DoubleTapped;
		public event EventHandler<SwipeEventArgs> Swiped;
		public void OnTapped(TapEventArgs e) => Tapped?.Invoke(this, e);
		public void OnDoubleTapped(TapEventArgs e) => DoubleTapped?.Invoke(this, e);
		public void OnSwiped(SwipeEventArgs e) => Swiped?.Invoke(this, e);
	}

	public class ContentView : Xamarin.Forms.ContentView, IGestureAwareElement
	{
		public event EventHandler<TapEventArgs> Tapped, DoubleTapped;
		public event EventHandler<SwipeEventArgs> Swiped;
		public void OnTapped(TapEventArgs e) => Tapped?.Invoke(this, e);
		public void OnDoubleTapped(TapEventArgs e) => DoubleTapped?.Invoke(this, e);
		public void OnSwiped(SwipeEventArgs e) => Swiped?.Invoke(this, e);
	}

}
