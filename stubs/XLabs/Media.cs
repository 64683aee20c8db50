// Stand-in for XLabs.Platform's media services: IMediaPicker, MediaFile, CameraMediaStorageOptions, CameraDevice.
using System;
using System.IO;
using System.Threading.Tasks;

namespace XLabs.Platform.Services.Media
{
	public enum CameraDevice
	{
		Rear,
		Front
	}

	public class CameraMediaStorageOptions
	{
		public CameraDevice DefaultCamera { get; set; }
		public int? MaxPixelDimension { get; set; }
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

		/// <summary>A new stream over the file on each read.</summary>
		public Stream Source => streamGetter();

		public void Dispose()
		{
		}
	}

	public interface IMediaPicker
	{
		Task<MediaFile> SelectPhotoAsync(CameraMediaStorageOptions options);
		Task<MediaFile> TakePhotoAsync(CameraMediaStorageOptions options);
	}

	/// <summary>
	/// The device's picker: no camera or gallery here, so the picture is the file that PictureFile names
	/// (by default the PICTURE_FILE environment variable); with none set the pick is cancelled.
	/// </summary>
	public class MediaPicker : IMediaPicker
	{
		public static string PictureFile { get; set; } = Environment.GetEnvironmentVariable("PICTURE_FILE");

		public Task<MediaFile> SelectPhotoAsync(CameraMediaStorageOptions options)
		{
			return Pick();
		}

		public Task<MediaFile> TakePhotoAsync(CameraMediaStorageOptions options)
		{
			return Pick();
		}

		static Task<MediaFile> Pick()
		{
			var path = PictureFile;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return Task.FromCanceled<MediaFile>(new System.Threading.CancellationToken(true));
			return Task.FromResult(new MediaFile(Path.GetFullPath(path), () => File.OpenRead(path)));
		}
	}
}
