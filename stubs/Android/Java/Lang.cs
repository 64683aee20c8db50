// Stand-in for Mono.Android's Java.Lang.ICharSequence and Java.Lang.Thread.
using System;

namespace Java.Lang
{
	public partial interface ICharSequence
	{
		int Length ();
	}

	public partial class Thread : Object
	{
		public static void Sleep (long millis)
		{
			// Sleeps the .NET thread; a value of -1 waits forever here, unlike Java, which rejects
			// any negative time.
			System.Threading.Thread.Sleep (TimeSpan.FromMilliseconds (millis));
		}
	}
}
