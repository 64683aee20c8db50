// Stand-in for Android.App.AlertDialog and its Builder: a shown dialog stays on top of its activity until one of
// its buttons is tapped or Back closes it.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
	public class AlertDialog : Java.Lang.Object
	{
		readonly List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> buttons = new List<(string, int, EventHandler<DialogClickEventArgs>)>();

		AlertDialog(Context context)
		{
			Context = context;
		}

		public Context Context { get; }
		public bool Cancelable { get; private set; } = true;
		public string Title { get; private set; }
		public string Message { get; private set; }
		internal DateTime ShownAt { get; set; }

		/// <summary>The buttons' texts, in the order the dialog shows them (positive, neutral, negative... as set).</summary>
		public IEnumerable<string> Buttons
		{
			get
			{
				foreach (var b in buttons)
					yield return b.Text;
			}
		}

		public void Show() => ActivityThread.Show(this);

		public void Dismiss() => ActivityThread.Dismiss(this);

		// Back closes the dialog without a button.
		internal Action Cancelled { get; set; }

		internal void Cancel()
		{
			Dismiss();
			Cancelled?.Invoke();
		}

		/// <summary>A tap on the button with this text: the dialog closes and the button's handler runs.</summary>
		public bool Click(string text)
		{
			foreach (var b in buttons)
				if (b.Text == text)
				{
					Dismiss();
					b.Handler?.Invoke(this, new DialogClickEventArgs(b.Which));
					return true;
				}
			return false;
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder(Context context)
			{
				dialog = new AlertDialog(context);
			}

			public Builder SetTitle(string title)
			{
				dialog.Title = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				dialog.Message = message;
				return this;
			}

			public Builder SetCancelable(bool cancelable)
			{
				dialog.Cancelable = cancelable;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(text, -1, handler);

			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(text, -3, handler);

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(text, -2, handler);

			Builder SetButton(string text, int which, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.buttons.RemoveAll(b => b.Which == which);
				dialog.buttons.Add((text, which, handler));
				return this;
			}

			public AlertDialog Create() => dialog;

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}
	}
}
