// Stand-in for Android.Graphics: Bitmap (pixels decoded from and compressed to PNG with BigGustave), BitmapFactory,
// Color, SurfaceTexture; Android.Graphics.Drawables; Android.Hardware's Camera. Nothing is drawn on a screen.
using System;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using BigGustave;

namespace Android.Graphics
{
	public struct Color
	{
		public Color(int argb)
		{
			Argb = argb;
		}

		public int Argb { get; }

		public static Color White => new Color(unchecked((int)0xFFFFFFFF));
		public static Color Transparent => new Color(0);
	}

	public class Bitmap : Java.Lang.Object
	{
		readonly Pixel[] pixels;
		readonly bool hasAlpha;

		internal Bitmap(int width, int height, bool hasAlpha, Func<int, int, Pixel> pixelAt)
		{
			Width = width;
			Height = height;
			this.hasAlpha = hasAlpha;
			pixels = new Pixel[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					pixels[y * width + x] = pixelAt(x, y);
		}

		public int Width { get; }
		public int Height { get; }

		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			return new Bitmap(dstWidth, dstHeight, src.hasAlpha, (x, y) => src.pixels[y * src.Height / dstHeight * src.Width + x * src.Width / dstWidth]);
		}

		/// <summary>Writes the picture to the stream in the format (PNG only here; it is lossless, so quality is not used).</summary>
		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			if (format != CompressFormat.Png)
				return false;
			var builder = PngBuilder.Create(Width, Height, hasAlpha);
			for (int y = 0; y < Height; y++)
				for (int x = 0; x < Width; x++)
					builder.SetPixel(pixels[y * Width + x], x, y);
			builder.Save(stream);
			return true;
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			CompressFormat()
			{
			}

			public static CompressFormat Png { get; } = new CompressFormat();
		}
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }
			public int InSampleSize { get; set; }
			public int OutWidth { get; set; }
			public int OutHeight { get; set; }
		}

		public static Bitmap DecodeStream(Stream stream) => Decode(stream, null);

		public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
		{
			using (var stream = new MemoryStream(data, offset, length))
				return Decode(stream, opts);
		}

		// A picture that can't be decoded gives null, and -1 for its size, as on the phone.
		static Bitmap Decode(Stream stream, Options opts)
		{
			Png png;
			try
			{
				png = Png.Open(stream);
			}
			catch (Exception)
			{
				if (opts != null)
					opts.OutWidth = opts.OutHeight = -1;
				return null;
			}
			int sample = Math.Max(1, opts?.InSampleSize ?? 1);
			if (opts != null)
			{
				opts.OutWidth = png.Width / sample;
				opts.OutHeight = png.Height / sample;
				if (opts.InJustDecodeBounds)
				{
					opts.OutWidth = png.Width;
					opts.OutHeight = png.Height;
					return null;
				}
			}
			return new Bitmap(Math.Max(1, png.Width / sample), Math.Max(1, png.Height / sample), png.HasAlphaChannel, (x, y) => png.GetPixel(x * sample, y * sample));
		}
	}

	public class SurfaceTexture : Java.Lang.Object
	{
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		/// <summary>The drawable resource's name, for one read from the app's resources.</summary>
		public string Name { get; internal set; }

		// An <animation-list> resource gives an AnimationDrawable, a picture a plain Drawable.
		internal static Drawable FromResource(Context context, int id)
		{
			Drawable drawable;
			using (var stream = Resources.Open(id, out var file))
				drawable = file.EndsWith(".xml") && XDocument.Load(stream).Root.Name.LocalName == "animation-list" ? new AnimationDrawable() : new Drawable();
			drawable.Name = Resources.Entry(id).Name;
			return drawable;
		}
	}

	public class AnimationDrawable : Drawable
	{
		public bool OneShot { get; set; }
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Color = color;
		}

		public Color Color { get; }
	}
}

namespace Android.Hardware
{
	public enum CameraFacing { Back = 0, Front = 1 }

	public class Camera : Java.Lang.Object
	{
	}
}

namespace Android.Locations
{
	// The namespace 004 names; nothing in it is used.
	internal static class LocationManager
	{
	}
}

namespace Android.Provider
{
	// The namespace 004 names; nothing in it is used.
	internal static class MediaStore
	{
	}
}
