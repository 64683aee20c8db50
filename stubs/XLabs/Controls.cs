// Stand-in for XLabs.Forms' controls: ExtendedTabbedPage, RepeaterView<T> and HybridWebView.
using System;
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
	public class ExtendedTabbedPage : TabbedPage
	{
		public static readonly BindableProperty TintColorProperty =
			BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(ExtendedTabbedPage), Color.Default);
		public static readonly BindableProperty BarTintColorProperty =
			BindableProperty.Create(nameof(BarTintColor), typeof(Color), typeof(ExtendedTabbedPage), Color.Default);

		public Color TintColor
		{
			get { return (Color)GetValue(TintColorProperty); }
			set { SetValue(TintColorProperty, value); }
		}

		public Color BarTintColor
		{
			get { return (Color)GetValue(BarTintColorProperty); }
			set { SetValue(BarTintColorProperty, value); }
		}
	}

	/// <summary>A stack of views, one made from ItemTemplate for each item of ItemsSource.</summary>
	public class RepeaterView<T> : StackLayout
	{
		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView<T>), null,
				propertyChanged: (b, o, n) => ((RepeaterView<T>)b).OnItemsSourceChanged(o as IEnumerable, n as IEnumerable));
		public static readonly BindableProperty ItemTemplateProperty =
			BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView<T>), null,
				propertyChanged: (b, o, n) => ((RepeaterView<T>)b).UpdateChildren());

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public DataTemplate ItemTemplate
		{
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}

		void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
		{
			if (oldItems is INotifyCollectionChanged oldObservable)
				oldObservable.CollectionChanged -= OnCollectionChanged;
			if (newItems is INotifyCollectionChanged newObservable)
				newObservable.CollectionChanged += OnCollectionChanged;
			UpdateChildren();
		}

		void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateChildren();
		}

		void UpdateChildren()
		{
			Children.Clear();
			if (ItemsSource == null || ItemTemplate == null)
				return;
			foreach (var item in ItemsSource)
			{
				var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
				var content = template.CreateContent();
				var view = content is ViewCell cell ? cell.View : (View)content;
				view.BindingContext = item;
				Children.Add(view);
			}
		}
	}

	/// <summary>
	/// In this stub only Uri exists, and it just sets the WebView's Source; XLabs' HybridWebView
	/// also offers JavaScript callbacks such as RegisterCallback, which are absent here.
	/// </summary>
	public class HybridWebView : WebView
	{
		public static readonly BindableProperty UriProperty =
			BindableProperty.Create(nameof(Uri), typeof(Uri), typeof(HybridWebView), null,
				propertyChanged: (b, o, n) => ((HybridWebView)b).Source = n == null ? null : new UrlWebViewSource { Url = ((Uri)n).AbsoluteUri });

		public Uri Uri
		{
			get { return (Uri)GetValue(UriProperty); }
			set { SetValue(UriProperty, value); }
		}
	}
}
