/*
 * Decides at launch whether to show a first-run welcome carousel or go straight to MainActivity,
 * using a flag in the default shared preferences. On a first run, three drawables feed a fragment
 * pager with a circle indicator. The page-change listener stores the selected index in the static
 * CurrentPage, and the indicator's click handler reads it. A click on the third page clears the
 * flag and opens MainActivity, so later launches skip the carousel.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Preferences;

namespace valraRex.Droid
{
    [Activity(Theme = "@style/MyTheme.Splash", MainLauncher = true, NoHistory = true)]
    [IntentFilter(new[] { Intent.ActionMain })]
    public class SplashScreen : FragmentActivity
    {
        private List<int> itemData;
        private int imageValue=0;
        private FragStateSupport _adapter = null;
        private ViewPager _pager = null;
        protected ViewPagerIndicator.CirclePageIndicator _indicator;
        bool Continue;
        ISharedPreferences prefs;

        public static int CurrentPage { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // A missing key counts as a first run, because the default is true; only the indicator
            // click handler writes false.
            if (prefs.GetBoolean("first_time_run", true))
            {
                itemData = new List<int>();
                itemData.Add(Resource.Drawable.WelcomeOne);
                itemData.Add(Resource.Drawable.WelcomeTwo);
                itemData.Add(Resource.Drawable.WelcomeThree);
                imageValue = 0;
                RequestWindowFeature(Android.Views.WindowFeatures.NoTitle);
                SetContentView(Resource.Layout.welcome_swipe);
                // The adapter makes one fragment per drawable id, so pages 0 to 2 follow the order
                // of itemData.
                _adapter = new FragStateSupport(SupportFragmentManager, itemData);
                _pager = FindViewById<ViewPager>(Resource.Id.viewpager);
                _pager.Adapter = _adapter;
                _indicator = FindViewById<ViewPagerIndicator.CirclePageIndicator>(Resource.Id.carousel_indicator);
                _indicator.SetViewPager(_pager);
                _indicator.Click += (sender, e) =>
                {
                    //Clicking the indicator on the last page opens the main activity
                    if (CurrentPage == 2)
                    {
                        // Apply saves asynchronously, and the flag is cleared before MainActivity
                        // starts.
                        var editor = prefs.Edit();
                        editor.PutBoolean("first_time_run", false);
                        editor.Apply();
                        StartActivity(new Intent(Application.Context, typeof(MainActivity)));
                    }
                };
                // Every selected page goes to CurrentPage, so the click check against 2 means the
                // last of the three pages.
                _indicator.SetOnPageChangeListener(new MyOnPageChangeListener());
            }
            else
            {
                // Returning users get no content view here and are sent straight on.
                StartActivity(new Intent(Application.Context, typeof(MainActivity)));
            }
        }

        public void RunSlowMethod()
        {
            // Each pass sleeps two seconds, so the pager moves one page every two seconds while
            // Continue is true. The loop blocks the thread that calls it.
            while (Continue)
            {
                imageValue++;
                // The value goes 1, 2, then back to 0: the three pages.
                if (imageValue > 2)
                {
                    imageValue = 0;
                    System.Console.WriteLine("Compute reset : t" + imageValue.ToString());
                }
                Thread.Sleep(2000);
                // The ViewPager is changed through RunOnUiThread, and the lambda reads imageValue
                // when it runs.
                RunOnUiThread(() =>
                {
                    _pager.SetCurrentItem(imageValue, true);
                });
            }
        }

        protected override void OnDestroy()
        {
            // With Continue cleared, the loop in RunSlowMethod ends after its current sleep.
            Continue = false;
            base.OnDestroy();
        }

        class MyOnPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            public void OnPageScrollStateChanged(int state)
            {
            }

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
            }

            public void OnPageSelected(int position)
            {
                SplashScreen.CurrentPage = position;
            }
        }
    }
}
