using System.Linq;
using System.Runtime.CompilerServices;
using fenmeRen.Config;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Server;

namespace valraRex.Tests
{
	/// <summary>
	/// One stubs/Server for the whole test assembly, started in-process on a free loopback port when the
	/// assembly loads (before any test can touch DaoFactory, whose DAOs read AppConfig.HostURL once), with
	/// AppConfig.HostURL, ChatURL and WeatherURL pointed at it.
	/// </summary>
	public static class TestServer
	{
		static readonly object sync = new object();
		static WebApplication app;
		static string url;

		[ModuleInitializer]
		internal static void StartWithAssembly()
		{
			EnsureStarted();
		}

		/// <summary>The server's base URL (no trailing slash); safe to call from any test, in any order.</summary>
		public static string EnsureStarted()
		{
			lock (sync)
			{
				if (url == null)
				{
					app = ServerHost.Start("http://127.0.0.1:0");
					url = app.Urls.First().TrimEnd('/');
					AppConfig.HostURL = url;
					AppConfig.ChatURL = url;
					AppConfig.WeatherURL = url;
				}
				return url;
			}
		}

		/// <summary>The server's in-memory data, to read what clients stored.</summary>
		public static Store Store
		{
			get { EnsureStarted(); return app.Services.GetRequiredService<Store>(); }
		}
	}
}
