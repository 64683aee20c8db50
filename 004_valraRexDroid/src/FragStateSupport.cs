using System.Collections.Generic;

using Android.Runtime;
using Android.Support.V4.App;

namespace valraRex.Droid
{
    public class FragStateSupport : FragmentStatePagerAdapter
    {
        int _count; //How many items are in the data set
        List<int> items; // Container of data that is passed in

        //Create our Adapter that will instantiate fragments
        public FragStateSupport(FragmentManager fm, List<int> data)
            : base(fm)
        {
            items = data;
            // The count is taken once here, so entries added to the list later do not become
            // pages.
            _count = data.Count;
        }

        //Number of pages in the viewpager
        public override int Count
        {
            get
            {
                return _count;
            }
        }

        //We need to send a fragment back depending on the position
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // Position runs from 0 to Count - 1, and every call builds a new fragment for the
            // value at that position.
            int imageId = items[position];
            SplashFragment fragmentResult = new SplashFragment();
            fragmentResult.setImageId(imageId);
            return fragmentResult;
        }
    }
}
