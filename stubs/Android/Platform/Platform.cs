// Stand-in for Xamarin.Forms.Platform.Android's activity base (FormsApplicationActivity), Platform, PageRenderer and
// ElementChangedEventArgs: the platform keeps the modal pages, tells the page on top that it appears or disappears,
// shows DisplayAlert as an AlertDialog and hands Back to the pages. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsApplicationActivity : global::Android.App.Activity
	{
		Application application;
		Platform platform;
		bool started;

		protected void LoadApplication(Application application)
		{
			this.application = application ?? throw new ArgumentNullException(nameof(application));
			Application.SetCurrentApplication(application);
			platform = new Platform(this, application);
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Only the first start sends Start, and a return after OnStop sends no resume here,
			// unlike Xamarin.Forms, which calls the application's OnResume.
			if (!started && application != null)
				application.SendStart();
			started = true;
		}

		protected override void OnResume()
		{
			base.OnResume();
			platform?.Refresh();
		}

		protected override void OnStop()
		{
			base.OnStop();
			application?.SendSleep();
		}

		protected override void OnDestroy()
		{
			platform?.Dispose();
			base.OnDestroy();
		}

		public override void OnBackPressed()
		{
			if (platform != null && platform.SendBackButtonPressed())
				return;
			base.OnBackPressed();
		}
	}

	public class Platform : INavigation, IDisposable
	{
		static readonly Dictionary<VisualElement, PageRenderer> renderers = new Dictionary<VisualElement, PageRenderer>();
		readonly global::Android.App.Activity activity;
		readonly Application application;
		readonly List<Page> modals = new List<Page>();
		readonly HashSet<BindableObject> watched = new HashSet<BindableObject>();
		Page shown;

		internal Platform(global::Android.App.Activity activity, Application application)
		{
			this.activity = activity;
			this.application = application;
			application.NavigationProxy.Inner = this;
			Watch(application);
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, args) => {
				// Only the alerts of this platform's application's pages.
				Element e = sender;
				while (e != null && e != application)
					e = e.Parent;
				if (e != null)
					ShowAlert(args);
			});
		}

		/// <summary>The renderer drawing this page, if its page type has one (ExportRenderer) and it is shown.</summary>
		public static PageRenderer GetRenderer(VisualElement element)
		{
			// Only pages whose type has an exported PageRenderer ever get a renderer here, so
			// other pages give null; Xamarin.Forms gives every shown element a default renderer.
			lock (renderers)
				return element != null && renderers.TryGetValue(element, out var renderer) ? renderer : null;
		}

		internal static void SetRenderer(VisualElement element, PageRenderer renderer)
		{
			lock (renderers)
			{
				if (renderer == null)
					renderers.Remove(element);
				else
					renderers[element] = renderer;
			}
		}

		/// <summary>The page the user sees: the top modal page, or the main page, down through its current pages.</summary>
		public static Page TopPage(Application application)
		{
			if (application == null)
				return null;
			Page page = application.NavigationProxy.ModalStack.LastOrDefault() ?? application.MainPage;
			while (true)
			{
				var inner = page is IPageContainer<Page> container ? container.CurrentPage
					: page is FlyoutPage flyout ? flyout.Detail : null;
				if (inner == null)
					return page;
				page = inner;
			}
		}

		// Set by a page's renderer once it is shown: a page's alerts wait for it.
		static readonly System.Reflection.PropertyInfo platformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);

		// The page on top changed: the one left disappears, the new one appears.
		internal void Refresh()
		{
			var top = TopPage(application);
			for (Element e = top; e != null; e = e.Parent)
			{
				Watch(e);
				if (e is Page)
					platformEnabled.SetValue(e, true);
			}
			ShowRenderers(top);
			if (top == shown)
				return;
			shown?.SendDisappearing();
			shown = top;
			top?.SendAppearing();
		}

		// A page shown whose type has a renderer (ExportRenderer) gets one, attached to the window; a page no longer
		// among the app's pages lets its renderer go.
		void ShowRenderers(Page top)
		{
			var pages = new HashSet<Element>(new[] { application.MainPage }.Concat(modals).Where(p => p != null).SelectMany(Pages));
			List<KeyValuePair<VisualElement, PageRenderer>> gone;
			lock (renderers)
				gone = renderers.Where(r => r.Value.Context == activity && !pages.Contains(r.Key)).ToList();
			foreach (var r in gone)
			{
				r.Value.DispatchAttached(false);
				r.Value.SetElement(null);
			}
			if (top == null || GetRenderer(top) != null)
				return;
			var type = Registrar.Registered.GetHandlerType(top.GetType());
			if (type == null || !typeof(PageRenderer).IsAssignableFrom(type))
				return;
			var renderer = (PageRenderer)Activator.CreateInstance(type);
			renderer.SetElement(top);
			renderer.DispatchAttached(true);
		}

		static IEnumerable<Element> Pages(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.OfType<Page>().SelectMany(Pages));

		void Watch(BindableObject element)
		{
			if (watched.Add(element))
				element.PropertyChanged += OnPropertyChanged;
		}

		void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "MainPage" || e.PropertyName == "CurrentPage" || e.PropertyName == "Detail")
				Refresh();
		}

		void ShowAlert(AlertArguments args)
		{
			var builder = new global::Android.App.AlertDialog.Builder(activity);
			builder.SetTitle(args.Title);
			builder.SetMessage(args.Message);
			if (args.Accept != null)
				builder.SetPositiveButton(args.Accept, (o, e) => args.SetResult(true));
			builder.SetNegativeButton(args.Cancel, (o, e) => args.SetResult(false));
			var dialog = builder.Create();
			dialog.Cancelled = () => args.SetResult(false);
			dialog.Show();
		}

		internal bool SendBackButtonPressed()
		{
			var top = modals.LastOrDefault() ?? application.MainPage;
			return top != null && top.SendBackButtonPressed();
		}

		public void Dispose()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
			foreach (var element in watched)
				element.PropertyChanged -= OnPropertyChanged;
			watched.Clear();
			if (application.NavigationProxy.Inner == this)
				application.NavigationProxy.Inner = null;
		}

		public IReadOnlyList<Page> ModalStack => modals;

		public IReadOnlyList<Page> NavigationStack => new List<Page>();

		public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

		public Task PushModalAsync(Page modal, bool animated)
		{
			// The animated flag is ignored and the returned task is already done; Xamarin.Forms
			// animates the modal page in when the flag is true.
			modals.Add(modal);
			Refresh();
			return Task.CompletedTask;
		}

		public Task<Page> PopModalAsync() => PopModalAsync(true);

		public Task<Page> PopModalAsync(bool animated)
		{
			// The animated flag is ignored here too, and no pop animation runs.
			var modal = modals.LastOrDefault();
			if (modal == null)
				throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
			modals.Remove(modal);
			Refresh();
			return Task.FromResult(modal);
		}

		static Exception Unsupported(string call) => new InvalidOperationException(call + " is not supported globally on Android, please use a NavigationPage.");

		public void InsertPageBefore(Page page, Page before) => throw Unsupported("InsertPageBefore");

		public Task<Page> PopAsync() => throw Unsupported("PopAsync");

		public Task<Page> PopAsync(bool animated) => throw Unsupported("PopAsync");

		public Task PopToRootAsync() => throw Unsupported("PopToRootAsync");

		public Task PopToRootAsync(bool animated) => throw Unsupported("PopToRootAsync");

		public Task PushAsync(Page page) => throw Unsupported("PushAsync");

		public Task PushAsync(Page page, bool animated) => throw Unsupported("PushAsync");

		public void RemovePage(Page page) => throw Unsupported("RemovePage");
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement NewElement { get; }
		public TElement OldElement { get; }
	}

	/// <summary>A page's native view: its element is set when the page is shown and cleared when it is removed.</summary>
	public class PageRenderer : ViewGroup
	{
		public PageRenderer() : base(global::Android.App.ActivityThread.Current ?? Forms.Context)
		{
		}

		public Page Element { get; private set; }

		public void SetElement(VisualElement element)
		{
			var old = Element;
			Element = (Page)element;
			if (old != null)
				Platform.SetRenderer(old, null);
			if (Element != null)
				Platform.SetRenderer(Element, this);
			OnElementChanged(new ElementChangedEventArgs<Page>(old, Element));
		}

		/// <summary>
		/// The body is empty here; Xamarin.Forms's renderer also raises its ElementChanged event
		/// from this method, and this stub has no such event.
		/// </summary>
		protected virtual void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
		}
	}
}
