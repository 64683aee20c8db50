// Stand-in for the phone: starts the app's launcher activity through the Android stand-in, prints the screen, then
// takes lines from standard input until its end: tap TEXT, type N TEXT, back, screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using fenmeRen.Config;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using AButton = Android.Widget.Button;

var host = Environment.GetEnvironmentVariable("HOST_URL") ?? "http://127.0.0.1:5080";
AppConfig.HostURL = AppConfig.ChatURL = AppConfig.WeatherURL = host;

ActivityThread.Launch(typeof(valraRex.Droid.SplashScreen).Assembly);
Print(Screen.Read());
string line;
while ((line = Console.ReadLine()) != null)
{
	line = line.Trim();
	if (line.Length == 0)
		continue;
	Console.WriteLine("> " + line);
	var parts = line.Split(' ', 2);
	var arg = parts.Length > 1 ? parts[1].Trim() : "";
	var screen = Screen.Read();
	switch (parts[0])
	{
		case "tap":
			var target = screen.FirstOrDefault(i => i.Tap != null && i.Matches(arg));
			if (target == null)
				Console.WriteLine("nothing to tap: " + arg);
			else
				Try(target.Tap);
			break;
		case "type":
			var words = arg.Split(' ', 2);
			var inputs = screen.Where(i => i.Type != null).ToList();
			if (words.Length < 2 || !int.TryParse(words[0], out int n) || n < 1 || n > inputs.Count)
				Console.WriteLine("no text input " + words[0] + " (there are " + inputs.Count + ")");
			else
				Try(() => inputs[n - 1].Type(words[1]));
			break;
		case "back":
			ActivityThread.Back();
			break;
		case "screen":
			break;
		default:
			Console.WriteLine("commands: tap TEXT, type N TEXT, back, screen");
			continue;
	}
	Forms.Pump();
	Print(Screen.Read());
}

static void Try(Action action)
{
	try { action(); }
	catch (Exception e) { Console.WriteLine("error: " + e.Message); }
}

static void Print(List<Item> screen)
{
	foreach (var item in screen)
		Console.WriteLine(item.Line);
	Console.WriteLine();
}

/// <summary>One thing on screen: what it shows, and what a tap or typing on it does (on the main thread).</summary>
class Item
{
	public string Line;
	public string[] Names = new string[0];
	public Action Tap;
	public Action<string> Type;

	public bool Matches(string text) => Names.Contains(text);
}

static class Screen
{
	/// <summary>The top activity's screen: its dialogs over either the Forms page on top or the native views.</summary>
	public static List<Item> Read()
	{
		return Forms.RunOnMainThread(() => {
			var items = new List<Item>();
			var activity = ActivityThread.Current;
			if (activity == null)
			{
				items.Add(new Item { Line = "(the app has closed)" });
				return items;
			}
			var page = activity is FormsApplicationActivity ? Platform.TopPage(Xamarin.Forms.Application.Current) : null;
			items.Add(new Item { Line = "== " + (page == null ? activity.GetType().Name : string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title) + " ==" });
			var renderer = Platform.GetRenderer(page);
			if (renderer != null)
				Native(renderer, items);
			else if (page != null)
				FormsPage(page, items);
			else if (ActivityThread.Content != null)
				Native(ActivityThread.Content, items);
			foreach (var dialog in ActivityThread.Dialogs)
			{
				items.Add(new Item { Line = "dialog: " + dialog.Title + " / " + dialog.Message });
				foreach (var button in dialog.Buttons.ToList())
					items.Add(Tappable("dialog button: [" + button + "]", () => dialog.Click(button), button));
			}
			foreach (var toast in ActivityThread.TakeToasts())
				items.Add(new Item { Line = "toast: " + toast });
			foreach (var intent in ActivityThread.TakeSentOut())
				items.Add(new Item { Line = "(the phone opens " + intent.Data + ")" });
			// Under a dialog only the dialog takes taps.
			if (ActivityThread.Dialogs.Count > 0)
				foreach (var item in items.Where(i => !i.Line.StartsWith("dialog")))
					{ item.Tap = null; item.Type = null; }
			return items;
		});
	}

	// The actions run from the console's thread: each does its work on the main thread.
	static Item Tappable(string line, Action tap, params string[] names)
	{
		return new Item { Line = line, Tap = tap == null ? null : () => Forms.RunOnMainThread(tap), Names = names.Where(n => !string.IsNullOrEmpty(n)).ToArray() };
	}

	static void FormsPage(Page page, List<Item> items)
	{
		for (Element e = page; e?.Parent is Element parent; e = parent)
			if (parent is TabbedPage tabs)
				foreach (var tab in tabs.Children)
				{
					// A tab without a title of its own is named by the page at the root of its stack (its title or class).
					var root = (tab as NavigationPage)?.RootPage ?? tab;
					var title = !string.IsNullOrEmpty(tab.Title) ? tab.Title : !string.IsNullOrEmpty(root.Title) ? root.Title : root.GetType().Name;
					items.Add(Tappable("tab: " + title + (tab == tabs.CurrentPage ? " (shown)" : ""), () => tabs.CurrentPage = tab, title));
				}
		foreach (var tool in page.ToolbarItems)
			items.Add(Tappable("toolbar: [" + tool.Text + "]", () => ((IMenuItemController)tool).Activate(), tool.Text));
		Walk(page, items);
	}

	static void Walk(Element e, List<Item> items)
	{
		if (e is VisualElement v && !v.IsVisible)
			return;
		switch (e)
		{
			case Label label:
				var text = label.Text ?? label.FormattedText?.ToString();
				if (!string.IsNullOrEmpty(text))
					items.Add(Tappable("label: " + text, TapOf(label), text));
				return;
			case Xamarin.Forms.Button button:
				items.Add(Tappable("button: [" + button.Text + "]", () => ((IButtonController)button).SendClicked(), button.Text));
				return;
			case Entry entry:
				Input(items, "entry", entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text, entry.Placeholder, t => entry.Text = t);
				return;
			case Editor editor:
				Input(items, "editor", editor.Text, editor.Placeholder, t => editor.Text = t);
				return;
			case SearchBar search:
				// Typing into a search bar ends with its search key.
				Input(items, "search", search.Text, search.Placeholder, t => { search.Text = t; search.OnSearchButtonPressed(); });
				return;
			case Xamarin.Forms.ListView list:
				var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
				for (int i = 0; i < cells.Count; i++)
				{
					var cell = cells[i];
					var row = new List<Item>();
					if (cell is TextCell textCell)
						row.Add(new Item { Line = textCell.Text, Names = new[] { textCell.Text, textCell.Detail } });
					else if (cell is ViewCell viewCell)
						Walk(viewCell.View, row);
					int index = i;
					var texts = row.Where(r => r.Type == null && r.Names.Length > 0).SelectMany(r => r.Names).Where(t => t != null).ToArray();
					items.Add(Tappable("row: " + string.Join(" | ", texts), () => list.NotifyRowTapped(index, cell), texts));
					items.AddRange(row.Where(r => r.Line.StartsWith("button")).Select(r => { r.Line = "  " + r.Line; return r; }));
				}
				return;
		}
		foreach (var child in ((IElementController)e).LogicalChildren)
			Walk(child, items);
	}

	static void Input(List<Item> items, string kind, string text, string placeholder, Action<string> type)
	{
		int n = items.Count(i => i.Type != null) + 1;
		items.Add(new Item { Line = kind + " " + n + ": " + (string.IsNullOrEmpty(text) ? "(" + placeholder + ")" : text), Type = t => Forms.RunOnMainThread(() => type(t)) });
	}

	// A label takes a tap through the tap recognizer of the label or of the nearest view around it.
	static Action TapOf(Xamarin.Forms.View view)
	{
		for (Element e = view; e is Xamarin.Forms.View v; e = e.Parent)
		{
			var recognizer = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
			if (recognizer != null)
				return () => recognizer.SendTapped(v);
		}
		return null;
	}

	static void Native(AView view, List<Item> items)
	{
		if (view.Visibility != Android.Views.ViewStates.Visible)
			return;
		string id = null;
		try { id = view.Id > 0 ? view.Resources.GetResourceEntryName(view.Id) : null; } catch (Exception) { }
		var shows = view is EditText edit ? null
			: view is TextView tv ? (view is AButton ? "[" + tv.Text + "]" : tv.Text)
			: view is ImageView image ? "(image " + (image.Drawable?.Name ?? (image.Bitmap != null ? image.Bitmap.Width + "x" + image.Bitmap.Height : "none")) + ")"
			: null;
		if (view is EditText input)
		{
			int n = items.Count(i => i.Type != null) + 1;
			items.Add(new Item { Line = "text " + n + ": " + input.Text + (id != null ? " #" + id : ""), Type = t => Forms.RunOnMainThread(() => input.Text = t) });
		}
		else if (id != null || !string.IsNullOrEmpty(shows))
		{
			var item = Tappable((shows ?? "") + (id != null ? " #" + id : ""), null, id, (view as TextView)?.Text);
			item.Tap = () => ActivityThread.Tap(view);
			items.Add(item);
		}
		if (view is AViewGroup group)
			for (int i = 0; i < group.ChildCount; i++)
				Native(group.GetChildAt(i), items);
	}
}
