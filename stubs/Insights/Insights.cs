// Stand-in for Xamarin.Insights: a reported exception goes to the error output instead of the Insights service.
using System;

namespace Xamarin
{
	public static class Insights
	{
		public static void Report(Exception exception)
		{
			Console.Error.WriteLine("Insights report: " + exception);
		}
	}
}
