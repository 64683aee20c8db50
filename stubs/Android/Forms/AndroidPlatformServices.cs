// Stand-in for Xamarin.Forms.Platform.Android's platform services, device info and system resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	class AndroidPlatformServices : IPlatformServices
	{
		static readonly HttpClient http = new HttpClient();

		public bool IsInvokeRequired => !Forms.IsMainThread;

		public string RuntimePlatform => Device.Android;

		/// <summary>
		/// Always Light in this stub, while Xamarin.Forms on Android reports Dark when the phone's
		/// night mode is on.
		/// </summary>
		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread(Action action) => Forms.BeginInvokeOnMainThread(action);

		public Ticker CreateTicker() => new AndroidTicker();

		/// <summary>The app's assemblies: those loaded, and each one beside the app that builds on Xamarin.Forms (loaded here).</summary>
		public Assembly[] GetAssemblies()
		{
			var loaded = AppDomain.CurrentDomain.GetAssemblies();
			var names = new HashSet<string>(loaded.Select(a => a.GetName().Name));
			var found = new List<Assembly>(loaded);
			foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				if (names.Contains(Path.GetFileNameWithoutExtension(file)) || !UsesForms(file))
					continue;
				try { found.Add(Assembly.Load(AssemblyName.GetAssemblyName(file))); }
				catch (Exception) { }
			}
			return found.ToArray();
		}

		static bool UsesForms(string file)
		{
			try
			{
				using (var pe = new PEReader(File.OpenRead(file)))
				{
					if (!pe.HasMetadata)
						return false;
					var md = pe.GetMetadataReader();
					return md.AssemblyReferences.Any(r => md.GetString(md.GetAssemblyReference(r).Name) == "Xamarin.Forms.Core");
				}
			}
			catch (BadImageFormatException)
			{
				return false;
			}
		}

		public string GetHash(string input) => Hash(SHA256.Create(), input);

		public string GetMD5Hash(string input) => Hash(MD5.Create(), input);

		static string Hash(HashAlgorithm algorithm, string input)
		{
			using (algorithm)
				return string.Concat(algorithm.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
		}

		/// <summary>
		/// The sizes are fixed here and the element type and useOldSizes are ignored, while
		/// Xamarin.Forms on Android takes both into account.
		/// </summary>
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 14;
				case NamedSize.Medium: return 17;
				case NamedSize.Large: return 22;
				case NamedSize.Title: return 24;
				case NamedSize.Subtitle: return 16;
				case NamedSize.Caption: return 12;
				default: return 14;
			}
		}

		public Color GetNamedColor(string name) => Color.Default;

		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

		public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

		/// <summary>No browser on the stand-in: the last URI asked for is kept.</summary>
		public void OpenUriAction(Uri uri) => LastOpenedUri = uri;

		public static Uri LastOpenedUri { get; private set; }

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Timer timer = null;
			timer = new Timer(_ => Forms.BeginInvokeOnMainThread(() => {
				if (!callback())
					timer.Dispose();
			}), null, interval, interval);
		}

		public void QuitApplication() => Application.Current?.Quit();

		/// <summary>Nothing is drawn: a view's native size is the size it asks for.</summary>
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			// A request left unset (-1) counts as 0, so a view with only HeightRequest 40 measures
			// 0 by 40, while on a phone the native view itself is measured.
			return new SizeRequest(new Size(Math.Max(view.WidthRequest, 0), Math.Max(view.HeightRequest, 0)));
		}

		class AndroidTicker : Ticker
		{
			Timer timer;

			protected override void EnableTimer()
			{
				timer = new Timer(_ => Forms.BeginInvokeOnMainThread(() => SendSignals()), null, 0, 16);
			}

			protected override void DisableTimer()
			{
				timer?.Dispose();
				timer = null;
			}
		}

		/// <summary>The app's own storage: a folder under the app's data folder.</summary>
		class AppStorage : IIsolatedStorageFile
		{
			static string Root => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".isolated");

			static string Full(string path) => Path.Combine(Root, path);

			public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

			public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

			public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

			public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

			public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access));

			public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
		}
	}

	class AndroidDeviceInfo : DeviceInfo
	{
		/// <summary>
		/// The screen is fixed at 1080 by 1920 pixels at scale 3, which gives 360 by 640 (1080 / 3
		/// = 360), while Xamarin.Forms on Android reads these from the device.
		/// </summary>
		public override Size PixelScreenSize => new Size(1080, 1920);

		public override Size ScaledScreenSize => new Size(360, 640);

		public override double ScalingFactor => 3;
	}

	/// <summary>The device styles (Device.Styles keys) that pages name as DynamicResource.</summary>
	class ResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources()
		{
			var resources = new ResourceDictionary();
			resources[Device.Styles.TitleStyleKey] = LabelStyle(24);
			resources[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
			resources[Device.Styles.BodyStyleKey] = LabelStyle(14);
			resources[Device.Styles.CaptionStyleKey] = LabelStyle(12);
			resources[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
			resources[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
			return resources;
		}

		static Style LabelStyle(double fontSize)
		{
			return new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } } };
		}
	}
}
