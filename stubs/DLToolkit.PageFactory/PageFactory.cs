// Stand-in for DLToolkit.PageFactory: page models bound to their pages by name (XPageModel -> XPage), a page cache,
// and navigation through the factory's navigation page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.PageFactory
{
	public abstract class BaseModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}
	}

	public abstract class BasePageModel : BaseModel
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public XamarinFormsPageFactory PageFactory => XamarinFormsPageFactory.Instance;

		protected T GetField<T>([CallerMemberName] string propertyName = null)
		{
			return fields.TryGetValue(propertyName, out var value) ? (T)value : default(T);
		}

		protected void SetField<T>(T value, [CallerMemberName] string propertyName = null)
		{
			fields.TryGetValue(propertyName, out var old);
			if (Equals(old, value))
				return;
			fields[propertyName] = value;
			OnPropertyChanged(propertyName);
		}
	}

	public interface IBasePage<out TPageModel> where TPageModel : class
	{
	}

	public class PFNavigationPage : NavigationPage
	{
		public PFNavigationPage(Page root) : base(root)
		{
		}
	}

	public class XamarinFormsPageFactory
	{
		readonly Dictionary<Type, Page> cache = new Dictionary<Type, Page>();
		NavigationPage navigationPage;

		public static XamarinFormsPageFactory Instance { get; private set; } = new XamarinFormsPageFactory();

		/// <summary>Makes this the factory, and a navigation page of type TNavigationPage on TPageModel's page.</summary>
		public TNavigationPage Init<TPageModel, TNavigationPage>()
			where TPageModel : class, new() where TNavigationPage : NavigationPage
		{
			Instance = this;
			var root = (Page)GetPageFromCache<TPageModel>();
			navigationPage = (TNavigationPage)Activator.CreateInstance(typeof(TNavigationPage), root);
			return (TNavigationPage)navigationPage;
		}

		/// <summary>The page of TPageModel (the type named like it with Page for PageModel), made once with a new model.</summary>
		public IBasePage<TPageModel> GetPageFromCache<TPageModel>() where TPageModel : class, new()
		{
			if (!cache.TryGetValue(typeof(TPageModel), out var page))
			{
				var pageTypeName = typeof(TPageModel).FullName.Replace("PageModel", "Page");
				var pageType = typeof(TPageModel).Assembly.GetType(pageTypeName, true);
				page = (Page)Activator.CreateInstance(pageType);
				page.BindingContext = new TPageModel();
				cache[typeof(TPageModel)] = page;
			}
			return (IBasePage<TPageModel>)page;
		}

		internal INavigation Navigation => (navigationPage ?? Application.Current.MainPage).Navigation;
	}

	public static class BasePageExtensions
	{
		public static TPageModel GetPageModel<TPageModel>(this IBasePage<TPageModel> page) where TPageModel : class
		{
			return (TPageModel)((Page)page).BindingContext;
		}

		public static IBasePage<TPageModel> SendActionToPageModel<TPageModel>(this IBasePage<TPageModel> page, Action<TPageModel> action) where TPageModel : class
		{
			action(page.GetPageModel());
			return page;
		}

		public static Task PushPage<TPageModel>(this IBasePage<TPageModel> page, bool animate = true) where TPageModel : class
		{
			return XamarinFormsPageFactory.Instance.Navigation.PushAsync((Page)page, animate);
		}
	}

	public class PageFactoryCommand : Command
	{
		public PageFactoryCommand(Action execute) : base(execute)
		{
		}
	}

	public class PageFactoryCommand<T> : Command
	{
		public PageFactoryCommand(Action<T> execute) : base(parameter => execute((T)parameter))
		{
		}
	}
}
