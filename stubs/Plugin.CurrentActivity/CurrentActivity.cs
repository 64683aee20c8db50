// Stand-in for Plugin.CurrentActivity: only its namespace, which 004 names; nothing in it is used.
namespace Plugin.CurrentActivity
{
	internal static class CrossCurrentActivity
	{
	}
}
