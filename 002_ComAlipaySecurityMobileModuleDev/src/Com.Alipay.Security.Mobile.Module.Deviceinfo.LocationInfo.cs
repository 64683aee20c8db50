using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Alipay.Security.Mobile.Module.Deviceinfo
{

	// <java-name>
	// com/alipay/security/mobile/module/deviceinfo/LocationInfo
	// </java-name>
	[global::Android.Runtime.Register("com/alipay/security/mobile/module/deviceinfo/LocationInfo", DoNotGenerateAcw = true)]
	public class LocationInfo : global::Java.Lang.Object
	{
		/// <summary>
		/// Cached JNI class reference for the Java class; it stays zero until class_ref is first
		/// read, and after that FindClass returns the stored value.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Starting point for every method ID lookup in this class; passing java_class_handle by
		/// ref lets FindClass store the class it finds, so only the first read pays for the lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/alipay/security/mobile/module/deviceinfo/LocationInfo", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class whose own method bodies are targeted by the nonvirtual calls made when
		/// this object's managed type is a subclass of LocationInfo.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every accessor: an equal result means a plain LocationInfo
		/// instance, so a normal virtual Java call is made; any other result means a managed
		/// subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (LocationInfo); }
		}

		/// <summary>
		/// Used by the runtime to give a managed object to a Java instance that already exists;
		/// transfer says whether the wrapper takes over the given reference. No new Java object is
		/// created here.
		/// </summary>
		protected LocationInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		/// <summary>
		/// Delegate for the Java-to-managed getBssid callback; it stays null until the runtime
		/// first asks for the handler, then the same delegate is handed out every time.
		/// </summary>
		static Delegate cb_getBssid;
#pragma warning disable 0169
		static Delegate GetGetBssidHandler ()
		{
			if (cb_getBssid == null)
				cb_getBssid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBssid);
			return cb_getBssid;
		}

		/// <summary>
		/// Runs when Java calls getBssid on the Java peer of a managed subclass: it finds the
		/// managed object for native__this, reads the managed Bssid (an override, if there is one),
		/// and hands Java a newly made local string. DoNotTransfer is used because the this
		/// reference belongs to the JNI call, not to the wrapper.
		/// </summary>
		static IntPtr n_GetBssid (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Bssid);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setBssid callback, made on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_setBssid_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the Register attribute on the Bssid setter; it wraps
		/// n_SetBssid_Ljava_lang_String_ once and returns the cached delegate after that.
		/// </summary>
		static Delegate GetSetBssid_Ljava_lang_String_Handler ()
		{
			if (cb_setBssid_Ljava_lang_String_ == null)
				cb_setBssid_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBssid_Ljava_lang_String_);
			return cb_setBssid_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse of n_GetBssid: the incoming Java string is read without taking its reference,
		/// because the caller still owns it, and is then assigned to the managed property so a
		/// subclass override receives the value.
		/// </summary>
		static void n_SetBssid_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Bssid = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getBssid, found against class_ref, so it always names LocationInfo's own
		/// method; zero means it has not been looked up yet.
		/// </summary>
		static IntPtr id_getBssid;
		static IntPtr id_setBssid_Ljava_lang_String_;
		public virtual unsafe string Bssid {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getBssid' and count(parameter)=0]"
			[Register ("getBssid", "()Ljava/lang/String;", "GetGetBssidHandler")]
			get {
				// The first read of Bssid on any instance resolves the ID, and every later read
				// reuses it.
				if (id_getBssid == IntPtr.Zero)
					id_getBssid = JNIEnv.GetMethodID (class_ref, "getBssid", "()Ljava/lang/String;");
				try {

					// Chooses virtual or nonvirtual dispatch. If a managed subclass overrides
					// Bssid and calls base.Bssid, a virtual Java call would land in the subclass's
					// Java peer, then in n_GetBssid, then in the override again, and loop; the
					// nonvirtual call runs LocationInfo's Java getBssid instead. That branch looks
					// up the ID against ThresholdClass on each call rather than using id_getBssid.
					// TransferLocalRef lets GetString release the returned local reference once
					// the string has been read.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBssid), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBssid", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setBssid' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setBssid", "(Ljava/lang/String;)V", "GetSetBssid_Ljava_lang_String_Handler")]
			set {
				// Setter ID, resolved lazily just as the getter ID is, and shared by all
				// instances.
				if (id_setBssid_Ljava_lang_String_ == IntPtr.Zero)
					id_setBssid_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setBssid", "(Ljava/lang/String;)V");
				// NewString makes a local Java reference owned by this setter; it has to stay
				// alive until the Java call below returns.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// The same virtual or nonvirtual call as the getter.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setBssid_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBssid", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Frees the local string in finally, so it is released even when the Java
					// setter throws; a setter called many times from a long native frame would
					// otherwise keep filling the local reference table.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getCellConnectivity callback; there is no setter
		/// counterpart because the property is read-only.
		/// </summary>
		static Delegate cb_getCellConnectivity;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CellConnectivity; it wraps n_GetCellConnectivity once
		/// and then returns the cached delegate.
		/// </summary>
		static Delegate GetGetCellConnectivityHandler ()
		{
			if (cb_getCellConnectivity == null)
				cb_getCellConnectivity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetCellConnectivity);
			return cb_getCellConnectivity;
		}

		/// <summary>
		/// A boolean crosses JNI as a plain value, so unlike the string handlers no Java object is
		/// created and there is nothing to free.
		/// </summary>
		static bool n_GetCellConnectivity (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CellConnectivity;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getCellConnectivity with signature ()Z, looked up on first read.
		/// </summary>
		static IntPtr id_getCellConnectivity;
		/// <summary>
		/// Read-only in managed code because the class exposes no Java setter for this value.
		/// </summary>
		public virtual unsafe bool CellConnectivity {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getCellConnectivity' and count(parameter)=0]"
			[Register ("getCellConnectivity", "()Z", "GetGetCellConnectivityHandler")]
			get {
				if (id_getCellConnectivity == IntPtr.Zero)
					id_getCellConnectivity = JNIEnv.GetMethodID (class_ref, "getCellConnectivity", "()Z");
				try {

					// Same dispatch rule as Bssid; CallBooleanMethod returns the Java boolean
					// directly, so no reference handling is needed.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_getCellConnectivity);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCellConnectivity", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getCellId callback, built on first request.
		/// </summary>
		static Delegate cb_getCellId;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the CellId getter; it caches the wrapped n_GetCellId.
		/// </summary>
		static Delegate GetGetCellIdHandler ()
		{
			if (cb_getCellId == null)
				cb_getCellId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCellId);
			return cb_getCellId;
		}

		/// <summary>
		/// Returns the managed CellId to Java as a new local string, which Java then owns.
		/// </summary>
		static IntPtr n_GetCellId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CellId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setCellId callback.
		/// </summary>
		static Delegate cb_setCellId_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the CellId setter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetSetCellId_Ljava_lang_String_Handler ()
		{
			if (cb_setCellId_Ljava_lang_String_ == null)
				cb_setCellId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCellId_Ljava_lang_String_);
			return cb_setCellId_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts Java's string argument without taking ownership and passes it to the managed
		/// CellId setter.
		/// </summary>
		static void n_SetCellId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CellId = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for CellId, each resolved the first time it is needed.
		/// </summary>
		static IntPtr id_getCellId;
		static IntPtr id_setCellId_Ljava_lang_String_;
		/// <summary>
		/// The cell identifier is carried as text in both directions, not as a number.
		/// </summary>
		public virtual unsafe string CellId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getCellId' and count(parameter)=0]"
			[Register ("getCellId", "()Ljava/lang/String;", "GetGetCellIdHandler")]
			get {
				if (id_getCellId == IntPtr.Zero)
					id_getCellId = JNIEnv.GetMethodID (class_ref, "getCellId", "()Ljava/lang/String;");
				try {

					// Virtual call for plain instances, nonvirtual to LocationInfo's getCellId for
					// subclasses; the returned local reference is freed after conversion.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCellId), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCellId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setCellId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCellId", "(Ljava/lang/String;)V", "GetSetCellId_Ljava_lang_String_Handler")]
			set {
				if (id_setCellId_Ljava_lang_String_ == IntPtr.Zero)
					id_setCellId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCellId", "(Ljava/lang/String;)V");
				// Local string for the Java call; the finally block below frees it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Same dispatch choice as the getter; the ID for the nonvirtual branch is
					// looked up on each call.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setCellId_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCellId", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Releases the local string whether or not setCellId throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getCellRssi callback; the int setter has its own
		/// delegate further down.
		/// </summary>
		static Delegate cb_getCellRssi;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on CellRssi; it caches the wrapped n_GetCellRssi.
		/// </summary>
		static Delegate GetGetCellRssiHandler ()
		{
			if (cb_getCellRssi == null)
				cb_getCellRssi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetCellRssi);
			return cb_getCellRssi;
		}

		/// <summary>
		/// Returns the managed double straight to Java; primitive results need no reference
		/// handling.
		/// </summary>
		static double n_GetCellRssi (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CellRssi;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getCellRssi, signature ()D.
		/// </summary>
		static IntPtr id_getCellRssi;
		/// <summary>
		/// Read-only as a property: the matching Java setter takes an int (see SetCellRssi), while
		/// this getter returns a double, so they are not joined into one property.
		/// </summary>
		public virtual unsafe double CellRssi {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getCellRssi' and count(parameter)=0]"
			[Register ("getCellRssi", "()D", "GetGetCellRssiHandler")]
			get {
				if (id_getCellRssi == IntPtr.Zero)
					id_getCellRssi = JNIEnv.GetMethodID (class_ref, "getCellRssi", "()D");
				try {

					// CallDoubleMethod or its nonvirtual form returns the Java double as is.
					if (GetType () == ThresholdType)
						return JNIEnv.CallDoubleMethod (Handle, id_getCellRssi);
					else
						return JNIEnv.CallNonvirtualDoubleMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCellRssi", "()D"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed isGPSOpen callback.
		/// </summary>
		static Delegate cb_isGPSOpen;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on IsGPSOpen; it caches the wrapped n_IsGPSOpen.
		/// </summary>
		static Delegate GetIsGPSOpenHandler ()
		{
			if (cb_isGPSOpen == null)
				cb_isGPSOpen = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsGPSOpen);
			return cb_isGPSOpen;
		}

		/// <summary>
		/// Passes the managed boolean back to Java unchanged.
		/// </summary>
		static bool n_IsGPSOpen (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsGPSOpen;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java method isGPSOpen; the Java name has an is prefix rather than get,
		/// and the lookup must use that exact name.
		/// </summary>
		static IntPtr id_isGPSOpen;
		public virtual unsafe bool IsGPSOpen {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='isGPSOpen' and count(parameter)=0]"
			[Register ("isGPSOpen", "()Z", "GetIsGPSOpenHandler")]
			get {
				// Resolved once against class_ref with signature ()Z.
				if (id_isGPSOpen == IntPtr.Zero)
					id_isGPSOpen = JNIEnv.GetMethodID (class_ref, "isGPSOpen", "()Z");
				try {

					// Virtual call for LocationInfo itself, nonvirtual call to its own isGPSOpen
					// for managed subclasses.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_isGPSOpen);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isGPSOpen", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getIsWifiActive callback.
		/// </summary>
		static Delegate cb_getIsWifiActive;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the IsWifiActive getter; it caches the wrapped
		/// handler.
		/// </summary>
		static Delegate GetGetIsWifiActiveHandler ()
		{
			if (cb_getIsWifiActive == null)
				cb_getIsWifiActive = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIsWifiActive);
			return cb_getIsWifiActive;
		}

		/// <summary>
		/// Returns the managed IsWifiActive string to Java as a new local string.
		/// </summary>
		static IntPtr n_GetIsWifiActive (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.IsWifiActive);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setIsWifiActive callback.
		/// </summary>
		static Delegate cb_setIsWifiActive_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the IsWifiActive setter; it caches the wrapped
		/// handler.
		/// </summary>
		static Delegate GetSetIsWifiActive_Ljava_lang_String_Handler ()
		{
			if (cb_setIsWifiActive_Ljava_lang_String_ == null)
				cb_setIsWifiActive_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetIsWifiActive_Ljava_lang_String_);
			return cb_setIsWifiActive_Ljava_lang_String_;
		}

		/// <summary>
		/// Reads Java's string argument without owning it and assigns it to the managed property.
		/// </summary>
		static void n_SetIsWifiActive_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.IsWifiActive = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for IsWifiActive, filled on first use.
		/// </summary>
		static IntPtr id_getIsWifiActive;
		static IntPtr id_setIsWifiActive_Ljava_lang_String_;
		/// <summary>
		/// Despite the boolean-sounding name, the Java signatures use java.lang.String, so the
		/// value is text both ways and must be compared as a string.
		/// </summary>
		public virtual unsafe string IsWifiActive {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getIsWifiActive' and count(parameter)=0]"
			[Register ("getIsWifiActive", "()Ljava/lang/String;", "GetGetIsWifiActiveHandler")]
			get {
				if (id_getIsWifiActive == IntPtr.Zero)
					id_getIsWifiActive = JNIEnv.GetMethodID (class_ref, "getIsWifiActive", "()Ljava/lang/String;");
				try {

					// The string result is converted and its local reference released; for a
					// subclass the nonvirtual branch reaches LocationInfo's own getIsWifiActive.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getIsWifiActive), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIsWifiActive", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setIsWifiActive' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setIsWifiActive", "(Ljava/lang/String;)V", "GetSetIsWifiActive_Ljava_lang_String_Handler")]
			set {
				if (id_setIsWifiActive_Ljava_lang_String_ == IntPtr.Zero)
					id_setIsWifiActive_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setIsWifiActive", "(Ljava/lang/String;)V");
				// Local Java string holding the new value, freed in the finally block.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Dispatch follows the same type test as every other accessor here.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setIsWifiActive_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIsWifiActive", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Frees the argument's local reference after the call, including when it
					// throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed isWifiEncrypted callback.
		/// </summary>
		static Delegate cb_isWifiEncrypted;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on IsWifiEncrypted; it caches the wrapped
		/// n_IsWifiEncrypted.
		/// </summary>
		static Delegate GetIsWifiEncryptedHandler ()
		{
			if (cb_isWifiEncrypted == null)
				cb_isWifiEncrypted = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsWifiEncrypted);
			return cb_isWifiEncrypted;
		}

		/// <summary>
		/// Returns the managed boolean to Java; no conversion or reference cleanup is involved.
		/// </summary>
		static bool n_IsWifiEncrypted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsWifiEncrypted;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for isWifiEncrypted, signature ()Z.
		/// </summary>
		static IntPtr id_isWifiEncrypted;
		/// <summary>
		/// Read-only: only a Java getter exists for this flag.
		/// </summary>
		public virtual unsafe bool IsWifiEncrypted {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='isWifiEncrypted' and count(parameter)=0]"
			[Register ("isWifiEncrypted", "()Z", "GetIsWifiEncryptedHandler")]
			get {
				if (id_isWifiEncrypted == IntPtr.Zero)
					id_isWifiEncrypted = JNIEnv.GetMethodID (class_ref, "isWifiEncrypted", "()Z");
				try {

					// A plain boolean JNI call; the nonvirtual form is used for managed
					// subclasses.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_isWifiEncrypted);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isWifiEncrypted", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getLac callback.
		/// </summary>
		static Delegate cb_getLac;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Lac getter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetGetLacHandler ()
		{
			if (cb_getLac == null)
				cb_getLac = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLac);
			return cb_getLac;
		}

		/// <summary>
		/// Returns the managed Lac value to Java as a new local string.
		/// </summary>
		static IntPtr n_GetLac (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Lac);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setLac callback.
		/// </summary>
		static Delegate cb_setLac_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Lac setter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetSetLac_Ljava_lang_String_Handler ()
		{
			if (cb_setLac_Ljava_lang_String_ == null)
				cb_setLac_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLac_Ljava_lang_String_);
			return cb_setLac_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and assigns it to the managed Lac.
		/// </summary>
		static void n_SetLac_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Lac = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for Lac, looked up lazily.
		/// </summary>
		static IntPtr id_getLac;
		static IntPtr id_setLac_Ljava_lang_String_;
		/// <summary>
		/// Like CellId, this value is passed as a string in both directions.
		/// </summary>
		public virtual unsafe string Lac {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getLac' and count(parameter)=0]"
			[Register ("getLac", "()Ljava/lang/String;", "GetGetLacHandler")]
			get {
				if (id_getLac == IntPtr.Zero)
					id_getLac = JNIEnv.GetMethodID (class_ref, "getLac", "()Ljava/lang/String;");
				try {

					// Same virtual or nonvirtual split; the local result reference is released
					// after conversion.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLac), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLac", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setLac' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setLac", "(Ljava/lang/String;)V", "GetSetLac_Ljava_lang_String_Handler")]
			set {
				if (id_setLac_Ljava_lang_String_ == IntPtr.Zero)
					id_setLac_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLac", "(Ljava/lang/String;)V");
				// Local string for the argument, owned and freed here.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Uses the cached ID for plain instances and a fresh lookup against
					// ThresholdClass for subclasses.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setLac_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLac", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Frees the argument reference on every exit path.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getLatitude callback.
		/// </summary>
		static Delegate cb_getLatitude;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Latitude getter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetGetLatitudeHandler ()
		{
			if (cb_getLatitude == null)
				cb_getLatitude = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLatitude);
			return cb_getLatitude;
		}

		/// <summary>
		/// Returns the managed Latitude string to Java as a new local string.
		/// </summary>
		static IntPtr n_GetLatitude (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Latitude);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setLatitude callback.
		/// </summary>
		static Delegate cb_setLatitude_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Latitude setter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetSetLatitude_Ljava_lang_String_Handler ()
		{
			if (cb_setLatitude_Ljava_lang_String_ == null)
				cb_setLatitude_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLatitude_Ljava_lang_String_);
			return cb_setLatitude_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and passes it to the managed Latitude setter.
		/// </summary>
		static void n_SetLatitude_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Latitude = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for Latitude, each resolved once.
		/// </summary>
		static IntPtr id_getLatitude;
		static IntPtr id_setLatitude_Ljava_lang_String_;
		/// <summary>
		/// The coordinate is text rather than a number in both directions, so callers must parse it
		/// themselves before doing any arithmetic.
		/// </summary>
		public virtual unsafe string Latitude {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getLatitude' and count(parameter)=0]"
			[Register ("getLatitude", "()Ljava/lang/String;", "GetGetLatitudeHandler")]
			get {
				if (id_getLatitude == IntPtr.Zero)
					id_getLatitude = JNIEnv.GetMethodID (class_ref, "getLatitude", "()Ljava/lang/String;");
				try {

					// Converts the returned Java string and frees its local reference; subclasses
					// get LocationInfo's own getLatitude.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLatitude), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLatitude", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setLatitude' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setLatitude", "(Ljava/lang/String;)V", "GetSetLatitude_Ljava_lang_String_Handler")]
			set {
				if (id_setLatitude_Ljava_lang_String_ == IntPtr.Zero)
					id_setLatitude_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLatitude", "(Ljava/lang/String;)V");
				// Local string holding the coordinate text for the Java call.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// The same type test decides between the cached ID and a per-call nonvirtual
					// lookup.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setLatitude_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLatitude", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Releases the local string even if setLatitude throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getLongitude callback.
		/// </summary>
		static Delegate cb_getLongitude;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Longitude getter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetGetLongitudeHandler ()
		{
			if (cb_getLongitude == null)
				cb_getLongitude = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLongitude);
			return cb_getLongitude;
		}

		/// <summary>
		/// Returns the managed Longitude string to Java as a new local string.
		/// </summary>
		static IntPtr n_GetLongitude (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Longitude);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setLongitude callback.
		/// </summary>
		static Delegate cb_setLongitude_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Longitude setter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetSetLongitude_Ljava_lang_String_Handler ()
		{
			if (cb_setLongitude_Ljava_lang_String_ == null)
				cb_setLongitude_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLongitude_Ljava_lang_String_);
			return cb_setLongitude_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and assigns it to the managed Longitude.
		/// </summary>
		static void n_SetLongitude_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Longitude = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for Longitude, looked up on first use.
		/// </summary>
		static IntPtr id_getLongitude;
		static IntPtr id_setLongitude_Ljava_lang_String_;
		/// <summary>
		/// Text-valued like Latitude; neither accessor checks the format.
		/// </summary>
		public virtual unsafe string Longitude {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getLongitude' and count(parameter)=0]"
			[Register ("getLongitude", "()Ljava/lang/String;", "GetGetLongitudeHandler")]
			get {
				if (id_getLongitude == IntPtr.Zero)
					id_getLongitude = JNIEnv.GetMethodID (class_ref, "getLongitude", "()Ljava/lang/String;");
				try {

					// Virtual call for plain instances, nonvirtual for subclasses, with the result
					// reference released after conversion.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLongitude), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLongitude", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setLongitude' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setLongitude", "(Ljava/lang/String;)V", "GetSetLongitude_Ljava_lang_String_Handler")]
			set {
				if (id_setLongitude_Ljava_lang_String_ == IntPtr.Zero)
					id_setLongitude_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLongitude", "(Ljava/lang/String;)V");
				// Local string for the new coordinate, freed below.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Same dispatch rule as the getter.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setLongitude_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLongitude", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Frees the argument reference on every exit path.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getMcc callback.
		/// </summary>
		static Delegate cb_getMcc;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Mcc getter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetGetMccHandler ()
		{
			if (cb_getMcc == null)
				cb_getMcc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMcc);
			return cb_getMcc;
		}

		/// <summary>
		/// Returns the managed Mcc to Java as a new local string.
		/// </summary>
		static IntPtr n_GetMcc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Mcc);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setMcc callback.
		/// </summary>
		static Delegate cb_setMcc_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Mcc setter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetSetMcc_Ljava_lang_String_Handler ()
		{
			if (cb_setMcc_Ljava_lang_String_ == null)
				cb_setMcc_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMcc_Ljava_lang_String_);
			return cb_setMcc_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and passes it to the managed Mcc setter.
		/// </summary>
		static void n_SetMcc_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Mcc = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for Mcc, each resolved lazily against class_ref.
		/// </summary>
		static IntPtr id_getMcc;
		static IntPtr id_setMcc_Ljava_lang_String_;
		/// <summary>
		/// Carried as a string; leading zeros or other formatting survive because the value is
		/// never converted to a number here.
		/// </summary>
		public virtual unsafe string Mcc {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getMcc' and count(parameter)=0]"
			[Register ("getMcc", "()Ljava/lang/String;", "GetGetMccHandler")]
			get {
				if (id_getMcc == IntPtr.Zero)
					id_getMcc = JNIEnv.GetMethodID (class_ref, "getMcc", "()Ljava/lang/String;");
				try {

					// Converts the Java result and releases its local reference; subclasses reach
					// LocationInfo's getMcc.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMcc), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMcc", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setMcc' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setMcc", "(Ljava/lang/String;)V", "GetSetMcc_Ljava_lang_String_Handler")]
			set {
				if (id_setMcc_Ljava_lang_String_ == IntPtr.Zero)
					id_setMcc_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setMcc", "(Ljava/lang/String;)V");
				// Local Java string for the argument.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Chooses the virtual or nonvirtual setter call by the runtime type.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setMcc_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMcc", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Releases the argument reference even when setMcc throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getMnc callback.
		/// </summary>
		static Delegate cb_getMnc;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Mnc getter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetGetMncHandler ()
		{
			if (cb_getMnc == null)
				cb_getMnc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMnc);
			return cb_getMnc;
		}

		/// <summary>
		/// Returns the managed Mnc to Java as a new local string.
		/// </summary>
		static IntPtr n_GetMnc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Mnc);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setMnc callback.
		/// </summary>
		static Delegate cb_setMnc_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Mnc setter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetSetMnc_Ljava_lang_String_Handler ()
		{
			if (cb_setMnc_Ljava_lang_String_ == null)
				cb_setMnc_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMnc_Ljava_lang_String_);
			return cb_setMnc_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and assigns it to the managed Mnc.
		/// </summary>
		static void n_SetMnc_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Mnc = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for Mnc, found on first use.
		/// </summary>
		static IntPtr id_getMnc;
		static IntPtr id_setMnc_Ljava_lang_String_;
		/// <summary>
		/// Same string handling as Mcc; no numeric conversion happens on either side of the call.
		/// </summary>
		public virtual unsafe string Mnc {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getMnc' and count(parameter)=0]"
			[Register ("getMnc", "()Ljava/lang/String;", "GetGetMncHandler")]
			get {
				if (id_getMnc == IntPtr.Zero)
					id_getMnc = JNIEnv.GetMethodID (class_ref, "getMnc", "()Ljava/lang/String;");
				try {

					// Virtual or nonvirtual getter call, then conversion with the local reference
					// released.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMnc), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMnc", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setMnc' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setMnc", "(Ljava/lang/String;)V", "GetSetMnc_Ljava_lang_String_Handler")]
			set {
				if (id_setMnc_Ljava_lang_String_ == IntPtr.Zero)
					id_setMnc_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setMnc", "(Ljava/lang/String;)V");
				// Local string holding the value for the Java setter.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Same type test as every other accessor decides the dispatch.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setMnc_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMnc", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Frees the argument reference on every exit path.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getSsid callback.
		/// </summary>
		static Delegate cb_getSsid;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Ssid getter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetGetSsidHandler ()
		{
			if (cb_getSsid == null)
				cb_getSsid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSsid);
			return cb_getSsid;
		}

		/// <summary>
		/// Returns the managed Ssid to Java as a new local string.
		/// </summary>
		static IntPtr n_GetSsid (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Ssid);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setSsid callback.
		/// </summary>
		static Delegate cb_setSsid_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Ssid setter; it caches the wrapped handler.
		/// </summary>
		static Delegate GetSetSsid_Ljava_lang_String_Handler ()
		{
			if (cb_setSsid_Ljava_lang_String_ == null)
				cb_setSsid_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSsid_Ljava_lang_String_);
			return cb_setSsid_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and passes it to the managed Ssid setter.
		/// </summary>
		static void n_SetSsid_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Ssid = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for Ssid, looked up lazily.
		/// </summary>
		static IntPtr id_getSsid;
		static IntPtr id_setSsid_Ljava_lang_String_;
		/// <summary>
		/// The network name is returned exactly as the Java getter gives it; no trimming or other
		/// processing is done here.
		/// </summary>
		public virtual unsafe string Ssid {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getSsid' and count(parameter)=0]"
			[Register ("getSsid", "()Ljava/lang/String;", "GetGetSsidHandler")]
			get {
				if (id_getSsid == IntPtr.Zero)
					id_getSsid = JNIEnv.GetMethodID (class_ref, "getSsid", "()Ljava/lang/String;");
				try {

					// Converts the result and frees its local reference; subclasses reach
					// LocationInfo's own getSsid.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSsid), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSsid", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setSsid' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setSsid", "(Ljava/lang/String;)V", "GetSetSsid_Ljava_lang_String_Handler")]
			set {
				if (id_setSsid_Ljava_lang_String_ == IntPtr.Zero)
					id_setSsid_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSsid", "(Ljava/lang/String;)V");
				// Local Java string for the new name.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Cached ID for plain instances, per-call nonvirtual lookup for subclasses.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setSsid_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSsid", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Releases the argument reference even if setSsid throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getWifiListNearby callback; there is no setter callback
		/// because the list is read-only.
		/// </summary>
		static Delegate cb_getWifiListNearby;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on WifiListNearby; it caches the wrapped handler.
		/// </summary>
		static Delegate GetGetWifiListNearbyHandler ()
		{
			if (cb_getWifiListNearby == null)
				cb_getWifiListNearby = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWifiListNearby);
			return cb_getWifiListNearby;
		}

		/// <summary>
		/// Runs when Java asks a managed subclass for the list: the managed list is turned into a
		/// local java.util.List handle that Java receives.
		/// </summary>
		static IntPtr n_GetWifiListNearby (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle is what lets any managed IList of string dictionaries be handed
			// back to Java, not only one that came from Java to begin with.
			return global::Android.Runtime.JavaList<global::System.Collections.Generic.IDictionary<string, string>>.ToLocalJniHandle (__this.WifiListNearby);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getWifiListNearby, signature ()Ljava/util/List;.
		/// </summary>
		static IntPtr id_getWifiListNearby;
		/// <summary>
		/// Each entry is a string-to-string dictionary; the key names come from the Java side and
		/// are not defined here.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::System.Collections.Generic.IDictionary<string, string>> WifiListNearby {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getWifiListNearby' and count(parameter)=0]"
			[Register ("getWifiListNearby", "()Ljava/util/List;", "GetGetWifiListNearbyHandler")]
			get {
				if (id_getWifiListNearby == IntPtr.Zero)
					id_getWifiListNearby = JNIEnv.GetMethodID (class_ref, "getWifiListNearby", "()Ljava/util/List;");
				try {

					// FromJniHandle with TransferLocalRef wraps the returned java.util.List in a
					// JavaList and takes over the local reference; subclasses use the nonvirtual
					// call to LocationInfo's getWifiListNearby.
					if (GetType () == ThresholdType)
						return global::Android.Runtime.JavaList<global::System.Collections.Generic.IDictionary<string, string>>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getWifiListNearby), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaList<global::System.Collections.Generic.IDictionary<string, string>>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getWifiListNearby", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed getWifiStrength callback.
		/// </summary>
		static Delegate cb_getWifiStrength;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the WifiStrength getter; it caches the wrapped
		/// handler.
		/// </summary>
		static Delegate GetGetWifiStrengthHandler ()
		{
			if (cb_getWifiStrength == null)
				cb_getWifiStrength = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWifiStrength);
			return cb_getWifiStrength;
		}

		/// <summary>
		/// Returns the managed WifiStrength to Java as a new local string.
		/// </summary>
		static IntPtr n_GetWifiStrength (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.WifiStrength);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the Java-to-managed setWifiStrength callback.
		/// </summary>
		static Delegate cb_setWifiStrength_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the WifiStrength setter; it caches the wrapped
		/// handler.
		/// </summary>
		static Delegate GetSetWifiStrength_Ljava_lang_String_Handler ()
		{
			if (cb_setWifiStrength_Ljava_lang_String_ == null)
				cb_setWifiStrength_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWifiStrength_Ljava_lang_String_);
			return cb_setWifiStrength_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and assigns it to the managed WifiStrength.
		/// </summary>
		static void n_SetWifiStrength_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WifiStrength = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs for WifiStrength, filled on first use.
		/// </summary>
		static IntPtr id_getWifiStrength;
		static IntPtr id_setWifiStrength_Ljava_lang_String_;
		/// <summary>
		/// Signal strength is text here, while CellRssi is a double, so the two cannot be compared
		/// without parsing this one first.
		/// </summary>
		public virtual unsafe string WifiStrength {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='getWifiStrength' and count(parameter)=0]"
			[Register ("getWifiStrength", "()Ljava/lang/String;", "GetGetWifiStrengthHandler")]
			get {
				if (id_getWifiStrength == IntPtr.Zero)
					id_getWifiStrength = JNIEnv.GetMethodID (class_ref, "getWifiStrength", "()Ljava/lang/String;");
				try {

					// Virtual or nonvirtual call depending on the runtime type; the local result
					// reference is freed after conversion.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getWifiStrength), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getWifiStrength", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setWifiStrength' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setWifiStrength", "(Ljava/lang/String;)V", "GetSetWifiStrength_Ljava_lang_String_Handler")]
			set {
				if (id_setWifiStrength_Ljava_lang_String_ == IntPtr.Zero)
					id_setWifiStrength_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setWifiStrength", "(Ljava/lang/String;)V");
				// Local string carrying the strength value to Java.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Same dispatch rule as the getter.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setWifiStrength_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setWifiStrength", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					// Frees the argument reference on every exit path.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID of the Java constructor that takes an android.content.Context; only the
		/// plain-LocationInfo branch of the constructor uses it.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/constructor[@name='LocationInfo' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public LocationInfo (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set is the Java object that Java made and this managed object is
			// built for: there is nothing more to create.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java object of its own Java peer class, so that Java
			// calls to the accessors reach the n_ handlers and the managed overrides, rather than
			// a plain LocationInfo.
			if (GetType () != typeof (LocationInfo)) {
				// StartCreateInstance makes the Java object for the runtime type with the given
				// constructor signature and stores it as this wrapper's handle.
				SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the new object with the same Context, so the
				// signature and arguments here must stay the same as on the line above.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", new JValue (p0));
				// Returning here skips NewObject below, which would otherwise create a second Java
				// object.
				return;
			}

			// The "<init>" ID is looked up once and reused.
			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			// Creates the Java object with the cached constructor ID and p0; TransferLocalRef
			// hands the new local reference over to this wrapper.
			SetHandle (global::Android.Runtime.JNIEnv.NewObject (class_ref, id_ctor_Landroid_content_Context_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for the Java-to-managed setCellRssi callback that takes an int.
		/// </summary>
		static Delegate cb_setCellRssi_I;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on SetCellRssi; it caches the wrapped n_SetCellRssi_I.
		/// </summary>
		static Delegate GetSetCellRssi_IHandler ()
		{
			if (cb_setCellRssi_I == null)
				cb_setCellRssi_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetCellRssi_I);
			return cb_setCellRssi_I;
		}

		/// <summary>
		/// The int arrives as a plain value and is passed straight to the managed SetCellRssi,
		/// which a subclass may override.
		/// </summary>
		static void n_SetCellRssi_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.LocationInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override of SetCellRssi in a subclass gets the
			// value.
			__this.SetCellRssi (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setCellRssi with signature (I)V, resolved on first call.
		/// </summary>
		static IntPtr id_setCellRssi_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='LocationInfo']/method[@name='setCellRssi' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setCellRssi", "(I)V", "GetSetCellRssi_IHandler")]
		public virtual unsafe void SetCellRssi (int p0)
		{
			// Resolved against class_ref once and reused by every instance.
			if (id_setCellRssi_I == IntPtr.Zero)
				id_setCellRssi_I = JNIEnv.GetMethodID (class_ref, "setCellRssi", "(I)V");
			// The argument is an int while CellRssi is read back as a double; this method does no
			// conversion and passes p0 to Java unchanged.
			try {

				// Uses the same virtual or nonvirtual dispatch rule as the properties.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCellRssi_I, new JValue (p0));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCellRssi", "(I)V"), new JValue (p0));
			} finally {
			}
		}

	}
}
