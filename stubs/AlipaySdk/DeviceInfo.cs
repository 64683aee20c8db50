// Stand-in for the Alipay security module SDK's Java classes EnvironmentInfo and LocationInfo: a plain device whose
// values come from its settings file (device.properties), registered with stubs/Android's stand-in JNI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace com.alipay.security.mobile.module.deviceinfo
{
	public static class AlipaySdk
	{
		// Puts the SDK's classes on the stand-in JNI's class path, as the binding's jar is on a phone's.
		public static void Register ()
		{
			JNIEnv.RegisterClass ("com/alipay/security/mobile/module/deviceinfo/EnvironmentInfo", typeof (EnvironmentInfo));
			JNIEnv.RegisterClass ("com/alipay/security/mobile/module/deviceinfo/LocationInfo", typeof (LocationInfo));
		}
	}

	// The device's settings: $ANDROID_DEVICE_SETTINGS, else device.properties beside this assembly; read at each use.
	static class Device
	{
		public static Dictionary<string, string> Read ()
		{
			// Every value comes from this settings file, and a missing file makes
			// File.ReadAllLines throw; the SDK's own classes read the phone's system properties
			// instead.
			string path = Environment.GetEnvironmentVariable ("ANDROID_DEVICE_SETTINGS")
				?? Path.Combine (Path.GetDirectoryName (typeof (Device).Assembly.Location), "device.properties");
			return File.ReadAllLines (path)
				.Where (line => !line.StartsWith ("#") && line.Contains ('='))
				.Select (line => line.Split ('=', 2))
				.GroupBy (kv => kv [0].Trim ())
				.ToDictionary (g => g.Key, g => g.Last () [1].Trim ());
		}

		public static string Get (string key)
		{
			return Read ().TryGetValue (key, out string value) ? value : null;
		}
	}

	public class EnvironmentInfo
	{
		static readonly EnvironmentInfo instance = new EnvironmentInfo ();

		public static EnvironmentInfo getInstance () => instance;

		public string getBuildDisplayId () => Device.Get ("ro.build.display.id");
		public string getBuildTags () => Device.Get ("ro.build.tags");
		public string getBuildVersionIncremental () => Device.Get ("ro.build.version.incremental");
		public string getBuildVersionRelease () => Device.Get ("ro.build.version.release");
		public string getBuildVersionSDK () => Device.Get ("ro.build.version.sdk");
		public string getGsmSimState () => Device.Get ("gsm.sim.state");
		public string getGsmSimState2 () => Device.Get ("gsm.sim.state.2");
		public bool isRooted () => Device.Get ("device.rooted") == "true";
		public string getKernelQemu () => Device.Get ("ro.kernel.qemu");
		public string getOSName () => Device.Get ("os.name");
		public string getProductBoard () => Device.Get ("ro.product.board");
		public string getProductBrand () => Device.Get ("ro.product.brand");
		public string getProductDevice () => Device.Get ("ro.product.device");
		public string getProductManufacturer () => Device.Get ("ro.product.manufacturer");
		public string getProductModel () => Device.Get ("ro.product.model");
		public string getProductName () => Device.Get ("ro.product.name");
		public string getUsbState () => Device.Get ("sys.usb.state");
		public string getWifiInterface () => Device.Get ("wifi.interface");

		// The network the device is on: Wi-Fi when its Wi-Fi is connected, else mobile when it has a cell connection.
		public string getNetworkConnectionType (Context context)
		{
			var device = Device.Read ();
			return device.GetValueOrDefault ("wifi.active") == "true" ? "WIFI" : device.GetValueOrDefault ("cell.connectivity") == "true" ? "MOBILE" : "NONE";
		}

		// An emulator's kernel runs under QEMU.
		public bool isEmulator (Context context) => Device.Get ("ro.kernel.qemu") == "1";
	}

	// Made from the device's cell, Wi-Fi and location values when it is built; holds what its setters set.
	public class LocationInfo
	{
		readonly Dictionary<string, string> device;
		readonly List<IDictionary<string, string>> wifiListNearby;
		string bssid, cellId, isWifiActive, lac, latitude, longitude, mcc, mnc, ssid, wifiStrength;
		int cellRssi;

		public LocationInfo (Context context)
		{
			device = Device.Read ();
			string Value (string key) => device.GetValueOrDefault (key);
			bssid = Value ("wifi.bssid");
			cellId = Value ("cell.id");
			isWifiActive = Value ("wifi.active");
			lac = Value ("cell.lac");
			latitude = Value ("location.latitude");
			longitude = Value ("location.longitude");
			mcc = Value ("cell.mcc");
			mnc = Value ("cell.mnc");
			ssid = Value ("wifi.ssid");
			wifiStrength = Value ("wifi.strength");
			cellRssi = int.Parse (Value ("cell.rssi") ?? "0");
			wifiListNearby = (Value ("wifi.nearby") ?? "").Split (';', StringSplitOptions.RemoveEmptyEntries)
				.Select (network => network.Split (','))
				.Select (f => (IDictionary<string, string>) new Dictionary<string, string> { ["ssid"] = f [0], ["bssid"] = f [1], ["level"] = f [2] })
				.ToList ();
		}

		public string getBssid () => bssid;
		public void setBssid (string value) => bssid = value;
		public bool getCellConnectivity () => device.GetValueOrDefault ("cell.connectivity") == "true";
		public string getCellId () => cellId;
		public void setCellId (string value) => cellId = value;
		public double getCellRssi () => cellRssi;
		public void setCellRssi (int value) => cellRssi = value;
		public bool isGPSOpen () => device.GetValueOrDefault ("gps.open") == "true";
		public string getIsWifiActive () => isWifiActive;
		public void setIsWifiActive (string value) => isWifiActive = value;
		public bool isWifiEncrypted () => device.GetValueOrDefault ("wifi.encrypted") == "true";
		public string getLac () => lac;
		public void setLac (string value) => lac = value;
		public string getLatitude () => latitude;
		public void setLatitude (string value) => latitude = value;
		public string getLongitude () => longitude;
		public void setLongitude (string value) => longitude = value;
		public string getMcc () => mcc;
		public void setMcc (string value) => mcc = value;
		public string getMnc () => mnc;
		public void setMnc (string value) => mnc = value;
		public string getSsid () => ssid;
		public void setSsid (string value) => ssid = value;
		public List<IDictionary<string, string>> getWifiListNearby () => wifiListNearby;
		public string getWifiStrength () => wifiStrength;
		public void setWifiStrength (string value) => wifiStrength = value;
	}
}
