/*
 * Exercises a Java device-info binding against a settings file that belongs to one test. xUnit
 * builds a new instance for each test. The constructor registers the binding and points
 * ANDROID_DEVICE_SETTINGS at that instance's temp file, and Dispose clears the variable and
 * deletes the file. Device writes key=value lines, which EnvironmentInfo and LocationInfo then
 * read back. The tests check values read from the file, values written through the binding, and
 * that a managed subclass wraps the Java object created for it.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Com.Alipay.Security.Mobile.Module.Deviceinfo;
using Xunit;

namespace valraRex.Tests
{
	// 002's binding read through the stand-in JNI; the device is a settings file of each test's own.
	public class DeviceInfoTests : IDisposable
	{
		/// <summary>
		/// GetTempFileName creates the file, so the path exists before any Device call writes to
		/// it.
		/// </summary>
		readonly string settings = Path.GetTempFileName ();

		public DeviceInfoTests ()
		{
			// Registering in the constructor makes the binding usable before any test body touches
			// its types.
			com.alipay.security.mobile.module.deviceinfo.AlipaySdk.Register ();
			Environment.SetEnvironmentVariable ("ANDROID_DEVICE_SETTINGS", settings);
		}

		public void Dispose ()
		{
			// The variable is cleared before the file goes, so nothing later in the process is
			// pointed at a deleted path.
			Environment.SetEnvironmentVariable ("ANDROID_DEVICE_SETTINGS", null);
			File.Delete (settings);
		}

		/// <summary>
		/// Each call rewrites the whole file, so only the lines from the latest call describe the
		/// device.
		/// </summary>
		void Device (params string [] lines) => File.WriteAllLines (settings, lines);

		class MyLocationInfo : LocationInfo
		{
			/// <summary>
			/// Counts the setter calls that reached the override; one assignment in the test should
			/// leave it at 1.
			/// </summary>
			public int Sets;

			public MyLocationInfo (Context context) : base (context)
			{
			}

			// Counts its calls; stops at three should Java call it again.
			public override string Ssid { get { return base.Ssid; } set { if (++Sets < 3) base.Ssid = value; } }
		}

		[Fact]
		public void EnvironmentInfoReadsTheDevice ()
		{
			// There is one key per string getter, but device.rooted is checked through IsRooted
			// instead, so 18 lines give 17 expected strings.
			Device ("ro.build.display.id=T1", "ro.build.tags=test-keys", "ro.build.version.incremental=42", "ro.build.version.release=7.1",
				"ro.build.version.sdk=25", "gsm.sim.state=READY", "gsm.sim.state.2=LOCKED", "device.rooted=true", "ro.kernel.qemu=0",
				"os.name=Linux", "ro.product.board=b", "ro.product.brand=br", "ro.product.device=d", "ro.product.manufacturer=m",
				"ro.product.model=Model X", "ro.product.name=n", "sys.usb.state=adb", "wifi.interface=wlan1");
			// Instance is read after Device has written the file, and the assertions show it
			// reports the file as it now stands.
			EnvironmentInfo env = EnvironmentInfo.Instance;
			Assert.Equal (new [] { "T1", "test-keys", "42", "7.1", "25", "READY", "LOCKED", "0", "Linux", "b", "br", "d", "m", "Model X", "n", "adb", "wlan1" },
				new [] { env.BuildDisplayId, env.BuildTags, env.BuildVersionIncremental, env.BuildVersionRelease, env.BuildVersionSDK, env.GsmSimState,
					env.GsmSimState2, env.KernelQemu, env.OSName, env.ProductBoard, env.ProductBrand, env.ProductDevice, env.ProductManufacturer,
					env.ProductModel, env.ProductName, env.UsbState, env.WifiInterface });
			Assert.True (env.IsRooted);
		}

		[Fact]
		public void NetworkTypeAndEmulatorAnswerFromTheDevice ()
		{
			var context = new Context ();
			// qemu=1 makes IsEmulator true, and wifi off with cell connectivity on gives MOBILE.
			Device ("ro.kernel.qemu=1", "wifi.active=false", "cell.connectivity=true");
			Assert.True (EnvironmentInfo.Instance.IsEmulator (context));
			Assert.Equal ("MOBILE", EnvironmentInfo.Instance.GetNetworkConnectionType (context));
		}

		[Fact]
		public void LocationInfoStartsFromTheDeviceAndKeepsWhatIsSet ()
		{
			Device ("location.latitude=31.2", "cell.rssi=-85", "cell.connectivity=true", "gps.open=true", "wifi.encrypted=false",
				"wifi.nearby=A,02:00:00:00:00:0a,-50;B,02:00:00:00:00:0b,-70");
			// The binding's own class calls Java virtually; a managed subclass is made and called nonvirtually.
			var mine = new MyLocationInfo (new Context ());
			// The same checks run on the binding's class and on the managed subclass, covering
			// both call paths over the same Java state.
			foreach (LocationInfo location in new [] { new LocationInfo (new Context ()), mine }) {
				Assert.Equal ("31.2", location.Latitude);
				Assert.Equal (-85, location.CellRssi);
				Assert.True (location.CellConnectivity && location.IsGPSOpen && !location.IsWifiEncrypted);
				// wifi.nearby holds entries split on ';', and each entry's first comma field is
				// its "ssid", so "A,…;B,…" yields A then B.
				Assert.Equal (new [] { "A", "B" }, location.WifiListNearby.Select (n => n ["ssid"]));
				location.Latitude = "39.9";
				location.Longitude = "116.4";
				location.Ssid = "Net";
				location.Bssid = "02:00:00:00:00:99";
				location.WifiStrength = "-40";
				location.IsWifiActive = "true";
				location.CellId = "1";
				location.Lac = "2";
				location.Mcc = "310";
				location.Mnc = "026";
				// CellRssi is written through a method rather than a property setter; reading it
				// back gives -60.
				location.SetCellRssi (-60);
				Assert.Equal (new [] { "39.9", "116.4", "Net", "02:00:00:00:00:99", "-40", "true", "1", "2", "310", "026" },
					new [] { location.Latitude, location.Longitude, location.Ssid, location.Bssid, location.WifiStrength, location.IsWifiActive,
						location.CellId, location.Lac, location.Mcc, location.Mnc });
				Assert.Equal (-60, location.CellRssi);
			}
			// The subclass's setter ran once: its base set the Java value without calling back into the override.
			Assert.Equal (1, mine.Sets);

			// Java makes a subclass's object: the managed object built for it wraps that object, not a second one.
			IntPtr made = JNIEnv.CreateInstance (typeof (MyLocationInfo), "(Landroid/content/Context;)V", new JValue (new Context ()));
			// DoNotTransfer leaves the handle with the caller; comparing handles shows the wrapper
			// for made refers to that same Java object.
			Assert.True (JNIEnv.IsSameObject (made, Java.Lang.Object.GetObject<MyLocationInfo> (made, JniHandleOwnership.DoNotTransfer).Handle));
		}
	}
}
