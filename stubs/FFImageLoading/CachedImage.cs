// Stand-in for FFImageLoading.Forms: CachedImage (an Image with loading options and transformations) and the
// transformation types. Nothing is decoded or drawn: GetImageAsPngAsync hands back the source's own bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
	public interface ITransformation
	{
		string Key { get; }
	}
}

namespace FFImageLoading.Transformations
{
	/// <summary>Crops the image by a zoom factor and offsets (kept as values: nothing is drawn here).</summary>
	public class CropTransformation : ITransformation
	{
		public CropTransformation(double zoomFactor, double xOffset, double yOffset, double cropWidthRatio, double cropHeightRatio)
		{
			ZoomFactor = zoomFactor;
			XOffset = xOffset;
			YOffset = yOffset;
			CropWidthRatio = cropWidthRatio;
			CropHeightRatio = cropHeightRatio;
		}

		public double ZoomFactor { get; }
		public double XOffset { get; }
		public double YOffset { get; }
		public double CropWidthRatio { get; }
		public double CropHeightRatio { get; }

		public string Key => string.Format("CropTransformation,zoomFactor={0},xOffset={1},yOffset={2},cropWidthRatio={3},cropHeightRatio={4}",
			ZoomFactor, XOffset, YOffset, CropWidthRatio, CropHeightRatio);
	}
}

namespace FFImageLoading.Forms
{
	public class CachedImage : Image
	{
		public static readonly BindableProperty TransformationsProperty =
			BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage), null);
		public static readonly BindableProperty LoadingPlaceholderProperty =
			BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage), null);
		public static readonly BindableProperty ErrorPlaceholderProperty =
			BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage), null);

		public List<ITransformation> Transformations
		{
			get { return (List<ITransformation>)GetValue(TransformationsProperty); }
			set { SetValue(TransformationsProperty, value); }
		}

		public ImageSource LoadingPlaceholder
		{
			get { return (ImageSource)GetValue(LoadingPlaceholderProperty); }
			set { SetValue(LoadingPlaceholderProperty, value); }
		}

		public ImageSource ErrorPlaceholder
		{
			get { return (ImageSource)GetValue(ErrorPlaceholderProperty); }
			set { SetValue(ErrorPlaceholderProperty, value); }
		}

		public bool DownsampleToViewSize { get; set; }
		public TimeSpan? CacheDuration { get; set; }
		public bool? FadeAnimationEnabled { get; set; }
		public bool? TransparencyEnabled { get; set; }

		/// <summary>The shown image's bytes (from its file or stream), or null when there is none to read.</summary>
		public async Task<byte[]> GetImageAsPngAsync(int desiredWidth = 0, int desiredHeight = 0)
		{
			if (Source is FileImageSource file && File.Exists(file.File))
				return File.ReadAllBytes(file.File);
			if (Source is StreamImageSource stream)
			{
				using (var input = await stream.Stream(CancellationToken.None))
				using (var copy = new MemoryStream())
				{
					await input.CopyToAsync(copy);
					return copy.ToArray();
				}
			}
			return null;
		}
	}
}
