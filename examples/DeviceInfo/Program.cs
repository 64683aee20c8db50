// 002's example: prints the device's values through the Alipay device-info binding, then sets a LocationInfo's
// values and reads them back. The device is stubs/AlipaySdk's (device.properties, or $ANDROID_DEVICE_SETTINGS).
using System;
using System.Linq;
using Com.Alipay.Security.Mobile.Module.Deviceinfo;

class Program
{
	static void Main ()
	{
		// Registers the SDK's Java classes by name before the first call through the binding.
		com.alipay.security.mobile.module.deviceinfo.AlipaySdk.Register ();
		// The methods below that take this context do not read it; their values come from the
		// device settings.
		var context = new Android.Content.Context ();

		EnvironmentInfo env = EnvironmentInfo.Instance;
		// A setting missing from the file comes back as null and prints as nothing, since joining
		// null into a string adds an empty string.
		Console.WriteLine ("Build: " + env.BuildDisplayId + ", tags " + env.BuildTags + ", Android " + env.BuildVersionRelease + " (SDK " + env.BuildVersionSDK + ", incremental " + env.BuildVersionIncremental + ")");
		Console.WriteLine ("Product: " + env.ProductManufacturer + " " + env.ProductBrand + " " + env.ProductModel + " (name " + env.ProductName + ", device " + env.ProductDevice + ", board " + env.ProductBoard + ")");
		// IsRooted is true only when device.rooted is exactly "true", and IsEmulator only when
		// ro.kernel.qemu is "1".
		Console.WriteLine ("OS: " + env.OSName + ", kernel qemu " + env.KernelQemu + ", rooted " + env.IsRooted + ", emulator " + env.IsEmulator (context));
		// Wi-Fi wins over mobile: with wifi.active "false" and cell.connectivity "true", this
		// prints MOBILE, and with neither "true" it prints NONE.
		Console.WriteLine ("SIM: " + env.GsmSimState + " / " + env.GsmSimState2 + ", USB: " + env.UsbState + ", Wi-Fi interface: " + env.WifiInterface + ", network: " + env.GetNetworkConnectionType (context));

		// The settings are read once, here, so the setters below change only this object and the
		// file is left as it is.
		var location = new LocationInfo (context);
		Print ("Location (device)", location);
		location.Latitude = "39.9042";
		location.Longitude = "116.4074";
		location.Ssid = "ExampleNet";
		location.Bssid = "02:00:00:00:00:99";
		location.WifiStrength = "-40";
		location.IsWifiActive = "false";
		location.CellId = "1234";
		location.Lac = "5678";
		location.Mcc = "310";
		location.Mnc = "260";
		// The setter takes an int while CellRssi reads back as a double, so this prints as -77.
		location.SetCellRssi (-77);
		// GPS open, encrypted, connected and the nearby list have no setters and still show the
		// values read at construction.
		Print ("Location (set)", location);
	}

	static void Print (string title, LocationInfo l)
	{
		Console.WriteLine (title + ": " + l.Latitude + ", " + l.Longitude + ", GPS open " + l.IsGPSOpen);
		Console.WriteLine ("  Wi-Fi: " + l.Ssid + " " + l.Bssid + " strength " + l.WifiStrength + ", active " + l.IsWifiActive + ", encrypted " + l.IsWifiEncrypted);
		Console.WriteLine ("  Cell: id " + l.CellId + ", lac " + l.Lac + ", mcc " + l.Mcc + ", mnc " + l.Mnc + ", rssi " + l.CellRssi + ", connected " + l.CellConnectivity);
		Console.WriteLine ("  Nearby: " + string.Join ("; ", l.WifiListNearby.Select (n => n ["ssid"] + " " + n ["bssid"] + " " + n ["level"])));
	}
}
