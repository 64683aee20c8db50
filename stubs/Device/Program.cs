// Stand-in for the phone: starts the app's launcher activity through the Android stand-in, prints the screen, then
// takes lines from standard input until its end: tap, doubletap, swipe, pinch, pan, type, pick, back, screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using FFImageLoading.Forms;
using MR.Gestures;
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
// The phone's own folder (PHONE_DIR, by default ~/.valraRex-phone) is its home, so the app's files folder (Personal:
// $HOME/Documents here) is this phone's and lasts across starts.
var phone = Path.GetFullPath(Environment.GetEnvironmentVariable("PHONE_DIR") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".valraRex-phone"));
Environment.SetEnvironmentVariable("HOME", phone);
Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));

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
	// The gestures' values are the last words: swipe TEXT DIRECTION, pinch TEXT SCALE, pan TEXT DX DY.
	var words = arg.Split(' ');
	string[] Values(int count) => words.Length > count ? words.Skip(words.Length - count).ToArray() : null;
	string Named(int count) => string.Join(" ", words.Take(words.Length - count));
	switch (parts[0])
	{
		case "tap":
			var target = screen.FirstOrDefault(i => i.Tap != null && i.Matches(arg));
			if (target == null)
				Console.WriteLine("nothing to tap: " + arg);
			else
				Try(target.Tap);
			break;
		case "doubletap":
			Gesture<IGestureAwareElement>(screen, arg, v => v as IGestureAwareElement, (g, v, item) => g.OnDoubleTapped(Screen.At<TapEventArgs>(item.Element, v)));
			break;
		case "swipe":
			if (Values(1) != null && Enum.TryParse<Direction>(Values(1)[0], true, out var direction))
				Gesture<IGestureAwareElement>(screen, Named(1), v => v as IGestureAwareElement, (g, v, item) => {
					var swipe = Screen.At<SwipeEventArgs>(item.Element, v);
					swipe.Direction = direction;
					g.OnSwiped(swipe);
				});
			else
				Console.WriteLine("swipe TEXT up|down|left|right");
			break;
		case "pinch":
			if (Values(1) != null && double.TryParse(Values(1)[0], out var scale))
				Gesture<PinchGestureRecognizer>(screen, Named(1), v => (v as View)?.GestureRecognizers.OfType<PinchGestureRecognizer>().FirstOrDefault(), (r, v, item) => {
					r.SendPinchStarted(v, Point.Zero);
					r.SendPinch(v, scale, Point.Zero);
					r.SendPinchEnded(v);
				});
			else
				Console.WriteLine("pinch TEXT SCALE");
			break;
		case "pan":
			if (Values(2) != null && double.TryParse(Values(2)[0], out var dx) && double.TryParse(Values(2)[1], out var dy))
				Gesture<PanGestureRecognizer>(screen, Named(2), v => (v as View)?.GestureRecognizers.OfType<PanGestureRecognizer>().FirstOrDefault(), (r, v, item) => {
					r.SendPanStarted(v, 1);
					r.SendPan(v, dx, dy, 1);
					r.SendPanCompleted(v, 1);
				});
			else
				Console.WriteLine("pan TEXT DX DY");
			break;
		case "type":
		case "pick":
			var typed = arg.Split(' ', 2);
			var inputs = screen.Where(i => parts[0] == "type" ? i.Type != null : i.Pick != null).ToList();
			if (typed.Length < 2 || !int.TryParse(typed[0], out int n) || n < 1 || n > inputs.Count)
				Console.WriteLine("no " + (parts[0] == "type" ? "text input " : "picker ") + typed[0] + " (there are " + inputs.Count + ")");
			else
				Try(() => (inputs[n - 1].Type ?? inputs[n - 1].Pick)(typed[1]));
			break;
		case "back":
			ActivityThread.Back();
			break;
		case "screen":
			break;
		default:
			Console.WriteLine("commands: tap TEXT, doubletap TEXT, swipe TEXT DIRECTION, pinch TEXT SCALE, pan TEXT DX DY, type N TEXT, pick N ITEM, back, screen");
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

// A gesture on the named thing: it reaches the view that takes it, the thing's own or the nearest one around it.
static void Gesture<T>(List<Item> screen, string name, Func<VisualElement, object> takes, Action<T, VisualElement, Item> raise) where T : class
{
	var target = screen.Where(i => i.Element != null && i.Matches(name)).Select(i => (Item: i, View: Screen.Around(i.Element, takes)))
		.FirstOrDefault(t => t.View != null);
	if (target.View == null)
		Console.WriteLine("no such gesture on: " + name);
	else
		Try(() => Forms.RunOnMainThread(() => raise((T)takes(target.View), target.View, target.Item)));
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
	public Action<string> Type, Pick;
	// The Forms element shown, which takes the gestures.
	public Element Element;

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
					{ item.Tap = null; item.Type = item.Pick = null; item.Element = null; }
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
					items.Add(With(Tappable("label: " + text, TapOf(label), text), label));
				return;
			case Xamarin.Forms.Button button:
				items.Add(With(Tappable("button: [" + button.Text + "]", () => ((IButtonController)button).SendClicked(), button.Text), button));
				return;
			case Xamarin.Forms.Image image:
				// An image is named by its source's file (or address); a cropped one shows its crop.
				var file = (image.Source as FileImageSource)?.File;
				var source = file != null ? Path.GetFileName(file) : (image.Source as UriImageSource)?.Uri?.ToString() ?? (image.Source != null ? "(picture)" : "(none)");
				var crop = (image as CachedImage)?.Transformations?.Select(t => t.Key);
				items.Add(With(Tappable("image: " + source + (crop != null ? " " + string.Join(", ", crop) : ""), TapOf(image), source, file), image));
				return;
			case Picker picker:
				int p = items.Count(i => i.Pick != null) + 1;
				var chosen = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)";
				items.Add(new Item { Line = "picker " + p + ": " + picker.Title + " = " + chosen + " (" + string.Join(" | ", picker.Items) + ")",
					Pick = t => Forms.RunOnMainThread(() => picker.SelectedIndex = picker.Items.Contains(t) ? picker.Items.IndexOf(t) : throw new ArgumentException("no item " + t)) });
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
					// A grouped list shows each group's header, then its rows.
					if (list.IsGroupingEnabled)
					{
						items.Add(new Item { Line = "group: " + (cells[i] as TextCell)?.Text });
						var group = cells.GetGroup(i);
						for (int j = 0; j < group.Count; j++)
							Row(list, group[j], items, i, j);
					}
					else
						Row(list, cells[i], items, -1, i);
				}
				return;
		}
		foreach (var child in ((IElementController)e).LogicalChildren)
			Walk(child, items);
	}

	// The phone shows every row: each one appears once. The row is named by its texts; its buttons follow it, each
	// named by its text or by "ROW TEXT / BUTTON".
	static readonly ConditionalWeakTable<Cell, object> appeared = new ConditionalWeakTable<Cell, object>();

	static void Row(Xamarin.Forms.ListView list, Cell cell, List<Item> items, int group, int index)
	{
		if (!appeared.TryGetValue(cell, out _))
		{
			appeared.Add(cell, null);
			list.SendCellAppearing(cell);
		}
		var row = new List<Item>();
		if (cell is TextCell textCell)
			row.Add(new Item { Line = "label: " + textCell.Text, Names = new[] { textCell.Text, textCell.Detail } });
		else if (cell is ViewCell viewCell)
			Walk(viewCell.View, row);
		var texts = row.Where(r => r.Line.StartsWith("label")).SelectMany(r => r.Names).Where(t => t != null).ToArray();
		items.Add(With(Tappable("row: " + string.Join(" | ", texts), () => { if (group < 0) list.NotifyRowTapped(index, cell); else list.NotifyRowTapped(group, index, cell); }, texts), cell));
		foreach (var button in row.Where(r => r.Line.StartsWith("button")))
		{
			button.Line = "  " + button.Line;
			button.Names = button.Names.Concat(texts.SelectMany(t => button.Names.Select(b => t + " / " + b))).ToArray();
			items.Add(button);
		}
	}

	static Item With(Item item, Element element)
	{
		item.Element = element;
		return item;
	}

	/// <summary>The view, from this element out, that takes a gesture (the first for which takes gives one).</summary>
	public static VisualElement Around(Element e, Func<VisualElement, object> takes)
	{
		for (; e != null; e = e.Parent)
			if (e is VisualElement v && takes(v) != null)
				return v;
		return null;
	}

	/// <summary>
	/// Where a finger lands on the gesture's view: the middle of the element tapped, within that view. Nothing is laid
	/// out here, so a grid's cells are taken as squares of one size, and any other view as one such square.
	/// </summary>
	public static T At<T>(Element element, VisualElement view) where T : BaseGestureEventArgs, new()
	{
		const double size = 100;
		double column = 0, row = 0, columns = 1, rows = 1;
		if (view is Xamarin.Forms.Grid grid)
		{
			columns = Math.Max(grid.ColumnDefinitions.Count, grid.Children.Select(c => Xamarin.Forms.Grid.GetColumn(c) + 1).DefaultIfEmpty(1).Max());
			rows = Math.Max(grid.RowDefinitions.Count, grid.Children.Select(c => Xamarin.Forms.Grid.GetRow(c) + 1).DefaultIfEmpty(1).Max());
			var child = element;
			while (child != null && child.Parent != grid)
				child = child.Parent;
			column = child != null ? Xamarin.Forms.Grid.GetColumn(child) : (columns - 1) / 2;
			row = child != null ? Xamarin.Forms.Grid.GetRow(child) : (rows - 1) / 2;
		}
		return new T { Touches = new[] { new Point((column + 0.5) * size, (row + 0.5) * size) }, ViewPosition = new Rectangle(0, 0, columns * size, rows * size) };
	}

	static void Input(List<Item> items, string kind, string text, string placeholder, Action<string> type)
	{
		int n = items.Count(i => i.Type != null) + 1;
		items.Add(new Item { Line = kind + " " + n + ": " + (string.IsNullOrEmpty(text) ? "(" + placeholder + ")" : text), Type = t => Forms.RunOnMainThread(() => type(t)) });
	}

	// A label or an image takes a tap through the tap recognizer or the MR.Gestures Tapped of the view itself or of the
	// nearest view around it.
	static Action TapOf(Xamarin.Forms.View view)
	{
		for (Element e = view; e is Xamarin.Forms.View v; e = e.Parent)
		{
			var recognizer = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
			if (recognizer != null)
				return () => recognizer.SendTapped(v);
			if (v is IGestureAwareElement gestures && !(v is Xamarin.Forms.ListView))
				return () => gestures.OnTapped(At<TapEventArgs>(view, v));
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
