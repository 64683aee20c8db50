// Stand-in for Android.OS.Bundle: an activity's saved state (none is saved here, so activities get null).
namespace Android.OS
{
	public partial class Bundle : Java.Lang.Object
	{
	}
}
