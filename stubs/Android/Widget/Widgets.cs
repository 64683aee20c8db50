// Stand-in for Android.Widget's views (TextView, EditText, Button, ImageView, layouts, ListView, ProgressBar) and
// Toast, and Android.Text's ITextWatcher and IEditable: they hold what they show; nothing is drawn.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
		string text = string.Empty;

		public TextView(Context context) : base(context)
		{
		}

		public Color TextColor { get; private set; }

		/// <summary>Setting the text tells each watcher before, on and after the change.</summary>
		public string Text
		{
			get { return text; }
			set
			{
				var old = text;
				var now = value ?? string.Empty;
				foreach (var w in watchers.ToArray())
					w.BeforeTextChanged(new Editable(old), 0, old.Length, now.Length);
				text = now;
				foreach (var w in watchers.ToArray())
					w.OnTextChanged(new Editable(now), 0, old.Length, now.Length);
				foreach (var w in watchers.ToArray())
					w.AfterTextChanged(new Editable(now));
			}
		}

		public void SetTextColor(Color color) => TextColor = color;

		public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

		/// <summary>
		/// Each watcher call gets a new read-only copy of the text, while Android hands watchers
		/// the view's own editable buffer.
		/// </summary>
		class Editable : Java.Lang.Object, IEditable
		{
			readonly string value;

			public Editable(string value)
			{
				this.value = value;
			}

			public int Length() => value.Length;

			public override string ToString() => value;
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public Bitmap Bitmap { get; private set; }
		public Drawable Drawable { get; private set; }

		public void SetImageBitmap(Bitmap bm)
		{
			Bitmap = bm;
			Drawable = null;
		}

		public void SetImageResource(int resId)
		{
			Drawable = Drawable.FromResource(Context, resId);
			Bitmap = null;
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context)
		{
		}
	}

	public class ListView : ViewGroup
	{
		public ListView(Context context) : base(context)
		{
		}
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context)
		{
		}
	}

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		string text;

		/// <summary>
		/// The context and the duration are ignored, unlike Android, where the length sets how long
		/// the toast stays up.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

		public void Show() => ActivityThread.Toast(text);
	}
}

namespace Android.Text
{
	public interface IEditable : Java.Lang.ICharSequence
	{
	}

	public interface ITextWatcher
	{
		void AfterTextChanged(IEditable s);

		void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);

		void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
	}
}
