// Stand-in for Xam.Plugin.Media (CrossMedia, IMedia, MediaFile): the phone's gallery here is one picture, the file
// that PictureFile names (by default the PICTURE_FILE environment variable); with none, picking is cancelled (null).
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
	public static class CrossMedia
	{
		public static IMedia Current { get; } = new MediaImplementation();
	}

	public class MediaImplementation : IMedia
	{
		public static string PictureFile { get; set; } = Environment.GetEnvironmentVariable("PICTURE_FILE");

		public bool IsCameraAvailable { get; private set; }

		public bool IsTakePhotoSupported { get; private set; }

		public Task<bool> Initialize()
		{
			// Both flags turn true here without any check, unlike the plugin, whose Initialize
			// sets them from the device's camera hardware.
			IsCameraAvailable = IsTakePhotoSupported = true;
			return Task.FromResult(true);
		}

		public Task<MediaFile> PickPhotoAsync()
		{
			var path = PictureFile;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return Task.FromResult<MediaFile>(null);
			var full = Path.GetFullPath(path);
			return Task.FromResult(new MediaFile(full, () => File.OpenRead(full)));
		}
	}
}

namespace Plugin.Media.Abstractions
{
	public interface IMedia
	{
		bool IsCameraAvailable { get; }

		bool IsTakePhotoSupported { get; }

		Task<bool> Initialize();

		Task<MediaFile> PickPhotoAsync();
	}

	public class MediaFile : IDisposable
	{
		readonly Func<Stream> streamGetter;

		public MediaFile(string path, Func<Stream> streamGetter)
		{
			Path = path;
			this.streamGetter = streamGetter;
		}

		public string Path { get; }

		public Stream GetStream() => streamGetter();

		public void Dispose()
		{
		}
	}
}
