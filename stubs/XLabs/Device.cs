// Stand-in for XLabs.Platform's IDevice and the Android device behind it (XLabs.Platform.Droid's AndroidDevice).
using XLabs.Platform.Services.Media;

namespace XLabs.Platform.Device
{
	public interface IDevice
	{
		IMediaPicker MediaPicker { get; }
	}

	public class AndroidDevice : IDevice
	{
		static AndroidDevice current;

		public static IDevice CurrentDevice => current ?? (current = new AndroidDevice());

		public IMediaPicker MediaPicker { get; } = new MediaPicker();
	}
}
