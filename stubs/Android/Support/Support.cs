// Stand-in for the Android support library (v4): FragmentActivity, Fragment, FragmentManager,
// FragmentStatePagerAdapter, ViewPager; and ViewPagerIndicator's CirclePageIndicator.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
	public class FragmentActivity : Android.App.Activity
	{
		FragmentManager fragments;

		public FragmentManager SupportFragmentManager => fragments ?? (fragments = new FragmentManager(this));
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal FragmentManager(FragmentActivity activity)
		{
			Activity = activity;
		}

		internal FragmentActivity Activity { get; }
	}

	public class Fragment : Java.Lang.Object
	{
		public Android.App.Activity Activity { get; internal set; }
		public Android.Views.View View { get; internal set; }

		public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
	}

	/// <summary>Gives the pager each page as a fragment's view, made anew whenever the page is shown.</summary>
	public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
	{
		readonly FragmentManager fm;

		protected FragmentStatePagerAdapter(FragmentManager fm)
		{
			this.fm = fm;
		}

		public abstract Fragment GetItem(int position);

		internal override Android.Views.View InstantiateItem(ViewGroup container, int position)
		{
			var fragment = GetItem(position);
			fragment.Activity = fm.Activity;
			// Only OnCreateView runs, with a null saved state, unlike the support library, whose
			// fragment manager also takes the fragment through its attach, create, start and
			// resume callbacks.
			fragment.View = fragment.OnCreateView(fm.Activity.LayoutInflater, container, null);
			return fragment.View;
		}
	}
}

namespace Android.Support.V4.View
{
	public abstract class PagerAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }

		internal abstract Android.Views.View InstantiateItem(ViewGroup container, int position);
	}

	/// <summary>Shows its adapter's current page. A tap on the pager stands for the swipe to the next page.</summary>
	public class ViewPager : ViewGroup
	{
		PagerAdapter adapter;
		IOnPageChangeListener listener;

		public ViewPager(Context context) : base(context)
		{
		}

		public int CurrentItem { get; private set; }

		public PagerAdapter Adapter
		{
			get { return adapter; }
			set
			{
				adapter = value;
				CurrentItem = 0;
				Populate();
			}
		}

		public void SetOnPageChangeListener(IOnPageChangeListener listener) => this.listener = listener;

		public void SetCurrentItem(int item, bool smoothScroll)
		{
			if (adapter == null || adapter.Count == 0)
				return;
			item = Math.Max(0, Math.Min(item, adapter.Count - 1));
			if (item == CurrentItem)
				return;
			CurrentItem = item;
			Populate();
			// Only OnPageSelected reaches the listener here, while the support library's ViewPager
			// also reports OnPageScrolled and OnPageScrollStateChanged as a page moves.
			listener?.OnPageSelected(item);
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			if (e.Action == MotionEventActions.Up)
				SetCurrentItem(CurrentItem + 1, true);
			return true;
		}

		void Populate()
		{
			RemoveAllViews();
			if (adapter != null && adapter.Count > 0)
				AddView(adapter.InstantiateItem(this, CurrentItem));
		}

		public interface IOnPageChangeListener
		{
			void OnPageScrollStateChanged(int state);

			void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

			void OnPageSelected(int position);
		}
	}
}

namespace ViewPagerIndicator
{
	using Android.Support.V4.View;

	/// <summary>The dots under a pager: it follows the pager's page and passes page changes on to its listener.</summary>
	public class CirclePageIndicator : Android.Views.View, ViewPager.IOnPageChangeListener
	{
		ViewPager pager;
		ViewPager.IOnPageChangeListener listener;

		public CirclePageIndicator(Context context) : base(context)
		{
		}

		public int CurrentPage { get; private set; }
		public int PageCount => pager?.Adapter?.Count ?? 0;

		public void SetViewPager(ViewPager view)
		{
			if (view.Adapter == null)
				throw new InvalidOperationException("ViewPager does not have adapter instance.");
			pager = view;
			pager.SetOnPageChangeListener(this);
			CurrentPage = pager.CurrentItem;
		}

		public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener) => this.listener = listener;

		public void OnPageScrollStateChanged(int state) => listener?.OnPageScrollStateChanged(state);

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) => listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);

		public void OnPageSelected(int position)
		{
			CurrentPage = position;
			listener?.OnPageSelected(position);
		}
	}
}
