/*
 * Wraps a Java device-environment object for C# through JNI. Each getter or method looks up its
 * Java method ID once, caches it in a static field, calls the Java object behind Handle, and turns
 * any returned java.lang.String reference into a .NET string. The static Instance property is how
 * an object is obtained: it calls the Java static getInstance and wraps the reference it returns.
 * Each instance member also has a reverse path: a static n_ callback, handed out lazily by the
 * handler method named in its Register attribute, lets Java calls on a managed subclass reach the
 * C# override. All caches are static and shared by every object.
 */
using System;
using Android.Runtime;

namespace Com.Alipay.Security.Mobile.Module.Deviceinfo {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']"
	[global::Android.Runtime.Register ("com/alipay/security/mobile/module/deviceinfo/EnvironmentInfo", DoNotGenerateAcw=true)]
	public partial class EnvironmentInfo : global::Java.Lang.Object {
		/// <summary>
		/// Cache for the Java class reference. It starts as IntPtr.Zero, and JNIEnv.FindClass fills
		/// it through the ref parameter on the first class_ref read so later reads reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Wraps an existing Java reference rather than creating a Java object; transfer tells the
		/// base wrapper whether it takes ownership of that reference, as when Instance passes
		/// TransferLocalRef through GetObject.
		/// </summary>
		protected EnvironmentInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Hides the base class_ref with this class's own Java class. Every method ID lookup below
		/// and ThresholdClass go through it, so the class is resolved once and shared.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/alipay/security/mobile/module/deviceinfo/EnvironmentInfo", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class whose implementation is called nonvirtually when the runtime C# type is a
		/// subclass; see the branch in each getter.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every instance member: equality means the object is exactly
		/// this wrapper type, not a C# subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (EnvironmentInfo); }
		}

		/// <summary>
		/// Holds the callback delegate once created, so each handler request returns the same
		/// delegate and it stays referenced while Java holds the native entry point.
		/// </summary>
		static Delegate cb_getBuildDisplayId;
		/// <summary>
		/// Method ID for getBuildDisplayId; IntPtr.Zero until the first getter call looks it up,
		/// then reused by every object.
		/// </summary>
		static IntPtr id_getBuildDisplayId;
		/// <summary>
		/// Entry point Java calls when a managed subclass overrides BuildDisplayId. The C# wrapper
		/// for native__this is fetched, its property is read (running any override), and the result
		/// goes back to Java as a new Java string.
		/// </summary>
		static IntPtr n_GetBuildDisplayId (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the JNI caller; the wrapper must not
			// release it.
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BuildDisplayId);
		}

		/// <summary>
		/// Named as the third Register argument on the getter, so the runtime calls it when it
		/// binds the Java method to managed code; the delegate is created only on first request.
		/// </summary>
		static Delegate GetGetBuildDisplayIdHandler ()
		{
			if (cb_getBuildDisplayId == null)
				cb_getBuildDisplayId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBuildDisplayId);
			return cb_getBuildDisplayId;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getBuildDisplayId' and count(parameter)=0]"
		public virtual unsafe string BuildDisplayId {
			// Binds this getter to Java getBuildDisplayId with signature ()Ljava/lang/String;,
			// meaning no arguments and a String result, and to GetGetBuildDisplayIdHandler for the
			// reverse call.
			[global::Android.Runtime.Register ("getBuildDisplayId", "()Ljava/lang/String;", "GetGetBuildDisplayIdHandler")]
			get {
				// The lookup uses class_ref, so the first read of any property also resolves the
				// class. Both caches are plain static fields with no locking.
				if (id_getBuildDisplayId == IntPtr.Zero)
					id_getBuildDisplayId = JNIEnv.GetMethodID (class_ref, "getBuildDisplayId", "()Ljava/lang/String;");
				try {

					// For a plain EnvironmentInfo wrapper GetType() equals ThresholdType, so a
					// normal virtual call with the cached ID is made. For a C# subclass, say one
					// overriding BuildDisplayId and calling base, GetType() differs, so the Java
					// method on ThresholdClass is called nonvirtually, which keeps the call from
					// dispatching back into the override. That ID is looked up on each such call,
					// not cached. GetString with TransferLocalRef converts the result and releases
					// the local reference.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBuildDisplayId), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBuildDisplayId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for BuildTags, created on first handler request and reused afterwards.
		/// </summary>
		static Delegate cb_getBuildTags;
		/// <summary>
		/// Cached ID for getBuildTags, filled on first getter read.
		/// </summary>
		static IntPtr id_getBuildTags;
		/// <summary>
		/// Java-to-C# path for BuildTags: wraps native__this without taking ownership, reads the
		/// possibly overridden property, returns a new Java string.
		/// </summary>
		static IntPtr n_GetBuildTags (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BuildTags);
		}

		/// <summary>
		/// Handler named in the BuildTags Register attribute; lazily builds and caches the callback
		/// delegate.
		/// </summary>
		static Delegate GetGetBuildTagsHandler ()
		{
			if (cb_getBuildTags == null)
				cb_getBuildTags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBuildTags);
			return cb_getBuildTags;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getBuildTags' and count(parameter)=0]"
		public virtual unsafe string BuildTags {
			[global::Android.Runtime.Register ("getBuildTags", "()Ljava/lang/String;", "GetGetBuildTagsHandler")]
			get {
				if (id_getBuildTags == IntPtr.Zero)
					id_getBuildTags = JNIEnv.GetMethodID (class_ref, "getBuildTags", "()Ljava/lang/String;");
				try {

					// Same dispatch rule as BuildDisplayId: virtual call for the exact type,
					// nonvirtual call through ThresholdClass for subclasses, with the local string
					// reference released after conversion.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBuildTags), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBuildTags", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for BuildVersionIncremental.
		/// </summary>
		static Delegate cb_getBuildVersionIncremental;
		/// <summary>
		/// Cached ID for getBuildVersionIncremental; zero until first use.
		/// </summary>
		static IntPtr id_getBuildVersionIncremental;
		/// <summary>
		/// Called from Java for subclass overrides; the managed BuildVersionIncremental value is
		/// returned as a fresh Java string reference.
		/// </summary>
		static IntPtr n_GetBuildVersionIncremental (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BuildVersionIncremental);
		}

		/// <summary>
		/// Creates the BuildVersionIncremental callback delegate on first request only.
		/// </summary>
		static Delegate GetGetBuildVersionIncrementalHandler ()
		{
			if (cb_getBuildVersionIncremental == null)
				cb_getBuildVersionIncremental = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBuildVersionIncremental);
			return cb_getBuildVersionIncremental;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getBuildVersionIncremental' and count(parameter)=0]"
		public virtual unsafe string BuildVersionIncremental {
			[global::Android.Runtime.Register ("getBuildVersionIncremental", "()Ljava/lang/String;", "GetGetBuildVersionIncrementalHandler")]
			get {
				if (id_getBuildVersionIncremental == IntPtr.Zero)
					id_getBuildVersionIncremental = JNIEnv.GetMethodID (class_ref, "getBuildVersionIncremental", "()Ljava/lang/String;");
				try {

					// Exact type calls the cached ID virtually; a subclass gets a nonvirtual call
					// with an ID looked up on ThresholdClass each time.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBuildVersionIncremental), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBuildVersionIncremental", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for BuildVersionRelease.
		/// </summary>
		static Delegate cb_getBuildVersionRelease;
		/// <summary>
		/// Cached ID for getBuildVersionRelease.
		/// </summary>
		static IntPtr id_getBuildVersionRelease;
		/// <summary>
		/// Java-to-C# path for BuildVersionRelease, wrapping native__this with DoNotTransfer so the
		/// caller keeps ownership.
		/// </summary>
		static IntPtr n_GetBuildVersionRelease (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BuildVersionRelease);
		}

		/// <summary>
		/// Handler named in the Register attribute for BuildVersionRelease; creates the delegate
		/// once.
		/// </summary>
		static Delegate GetGetBuildVersionReleaseHandler ()
		{
			if (cb_getBuildVersionRelease == null)
				cb_getBuildVersionRelease = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBuildVersionRelease);
			return cb_getBuildVersionRelease;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getBuildVersionRelease' and count(parameter)=0]"
		public virtual unsafe string BuildVersionRelease {
			[global::Android.Runtime.Register ("getBuildVersionRelease", "()Ljava/lang/String;", "GetGetBuildVersionReleaseHandler")]
			get {
				if (id_getBuildVersionRelease == IntPtr.Zero)
					id_getBuildVersionRelease = JNIEnv.GetMethodID (class_ref, "getBuildVersionRelease", "()Ljava/lang/String;");
				try {

					// Dispatch rule as above; GetString takes ownership of the returned local
					// reference via TransferLocalRef.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBuildVersionRelease), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBuildVersionRelease", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for BuildVersionSDK.
		/// </summary>
		static Delegate cb_getBuildVersionSDK;
		/// <summary>
		/// Cached ID for getBuildVersionSDK. The Java signature returns a String, so this value is
		/// a string here, not a number.
		/// </summary>
		static IntPtr id_getBuildVersionSDK;
		/// <summary>
		/// Java-to-C# path for BuildVersionSDK; the managed string goes back through
		/// JNIEnv.NewString.
		/// </summary>
		static IntPtr n_GetBuildVersionSDK (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BuildVersionSDK);
		}

		/// <summary>
		/// Lazily builds the BuildVersionSDK callback delegate.
		/// </summary>
		static Delegate GetGetBuildVersionSDKHandler ()
		{
			if (cb_getBuildVersionSDK == null)
				cb_getBuildVersionSDK = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBuildVersionSDK);
			return cb_getBuildVersionSDK;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getBuildVersionSDK' and count(parameter)=0]"
		public virtual unsafe string BuildVersionSDK {
			[global::Android.Runtime.Register ("getBuildVersionSDK", "()Ljava/lang/String;", "GetGetBuildVersionSDKHandler")]
			get {
				if (id_getBuildVersionSDK == IntPtr.Zero)
					id_getBuildVersionSDK = JNIEnv.GetMethodID (class_ref, "getBuildVersionSDK", "()Ljava/lang/String;");
				try {

					// Virtual call for the exact type, nonvirtual call into ThresholdClass for a
					// subclass so its override is not re-entered.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBuildVersionSDK), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBuildVersionSDK", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for GsmSimState.
		/// </summary>
		static Delegate cb_getGsmSimState;
		/// <summary>
		/// Cached ID for getGsmSimState.
		/// </summary>
		static IntPtr id_getGsmSimState;
		/// <summary>
		/// Java-to-C# path for GsmSimState; reads the managed property and returns a new Java
		/// string.
		/// </summary>
		static IntPtr n_GetGsmSimState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GsmSimState);
		}

		/// <summary>
		/// Handler named in the GsmSimState Register attribute.
		/// </summary>
		static Delegate GetGetGsmSimStateHandler ()
		{
			if (cb_getGsmSimState == null)
				cb_getGsmSimState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGsmSimState);
			return cb_getGsmSimState;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getGsmSimState' and count(parameter)=0]"
		public virtual unsafe string GsmSimState {
			[global::Android.Runtime.Register ("getGsmSimState", "()Ljava/lang/String;", "GetGetGsmSimStateHandler")]
			get {
				if (id_getGsmSimState == IntPtr.Zero)
					id_getGsmSimState = JNIEnv.GetMethodID (class_ref, "getGsmSimState", "()Ljava/lang/String;");
				try {

					// Same exact-type versus subclass branch as every instance getter here.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getGsmSimState), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getGsmSimState", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for GsmSimState2, separate from GsmSimState's because they bind two
		/// distinct Java methods.
		/// </summary>
		static Delegate cb_getGsmSimState2;
		/// <summary>
		/// Cached ID for getGsmSimState2.
		/// </summary>
		static IntPtr id_getGsmSimState2;
		/// <summary>
		/// Java-to-C# path for GsmSimState2.
		/// </summary>
		static IntPtr n_GetGsmSimState2 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GsmSimState2);
		}

		/// <summary>
		/// Creates the GsmSimState2 callback delegate once.
		/// </summary>
		static Delegate GetGetGsmSimState2Handler ()
		{
			if (cb_getGsmSimState2 == null)
				cb_getGsmSimState2 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGsmSimState2);
			return cb_getGsmSimState2;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getGsmSimState2' and count(parameter)=0]"
		public virtual unsafe string GsmSimState2 {
			[global::Android.Runtime.Register ("getGsmSimState2", "()Ljava/lang/String;", "GetGetGsmSimState2Handler")]
			get {
				if (id_getGsmSimState2 == IntPtr.Zero)
					id_getGsmSimState2 = JNIEnv.GetMethodID (class_ref, "getGsmSimState2", "()Ljava/lang/String;");
				try {

					// Virtual call with the cached ID for the exact type; otherwise nonvirtual
					// through ThresholdClass.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getGsmSimState2), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getGsmSimState2", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached static method ID for getInstance; filled on the first Instance read with
		/// GetStaticMethodID rather than GetMethodID.
		/// </summary>
		static IntPtr id_getInstance;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo Instance {
			// Binds to the Java static getInstance, whose signature takes nothing and returns this
			// Java class.
			[global::Android.Runtime.Register ("getInstance", "()Lcom/alipay/security/mobile/module/deviceinfo/EnvironmentInfo;", "GetGetInstanceHandler")]
			get {
				// Static members have no virtual dispatch, so unlike the instance getters there is
				// no ThresholdType branch.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/alipay/security/mobile/module/deviceinfo/EnvironmentInfo;");
				try {
					// The Java static is called on class_ref, and GetObject wraps the returned
					// reference as an EnvironmentInfo, taking over the local reference via
					// TransferLocalRef.
					return global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for IsRooted.
		/// </summary>
		static Delegate cb_isRooted;
		/// <summary>
		/// Cached ID for isRooted.
		/// </summary>
		static IntPtr id_isRooted;
		/// <summary>
		/// Java-to-C# path for IsRooted. The result is a bool, so it is returned directly with no
		/// Java string created.
		/// </summary>
		static bool n_IsRooted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsRooted;
		}

		/// <summary>
		/// Builds the IsRooted callback, typed Func&lt;IntPtr, IntPtr, bool&gt; to match the
		/// boolean return.
		/// </summary>
		static Delegate GetIsRootedHandler ()
		{
			if (cb_isRooted == null)
				cb_isRooted = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsRooted);
			return cb_isRooted;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='isRooted' and count(parameter)=0]"
		public virtual unsafe bool IsRooted {
			// Signature ()Z: no arguments, Java boolean result.
			[global::Android.Runtime.Register ("isRooted", "()Z", "GetIsRootedHandler")]
			get {
				if (id_isRooted == IntPtr.Zero)
					id_isRooted = JNIEnv.GetMethodID (class_ref, "isRooted", "()Z");
				try {

					// CallBooleanMethod returns a bool directly, so no local reference needs
					// releasing; the subclass case still goes through the nonvirtual call on
					// ThresholdClass.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod  (Handle, id_isRooted);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isRooted", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for KernelQemu.
		/// </summary>
		static Delegate cb_getKernelQemu;
		/// <summary>
		/// Cached ID for getKernelQemu.
		/// </summary>
		static IntPtr id_getKernelQemu;
		/// <summary>
		/// Java-to-C# path for KernelQemu, returning the managed value as a new Java string.
		/// </summary>
		static IntPtr n_GetKernelQemu (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.KernelQemu);
		}

		/// <summary>
		/// Lazily builds the KernelQemu callback delegate.
		/// </summary>
		static Delegate GetGetKernelQemuHandler ()
		{
			if (cb_getKernelQemu == null)
				cb_getKernelQemu = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetKernelQemu);
			return cb_getKernelQemu;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getKernelQemu' and count(parameter)=0]"
		public virtual unsafe string KernelQemu {
			[global::Android.Runtime.Register ("getKernelQemu", "()Ljava/lang/String;", "GetGetKernelQemuHandler")]
			get {
				if (id_getKernelQemu == IntPtr.Zero)
					id_getKernelQemu = JNIEnv.GetMethodID (class_ref, "getKernelQemu", "()Ljava/lang/String;");
				try {

					// Same dispatch rule; the returned Java string is converted and its local
					// reference released.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getKernelQemu), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getKernelQemu", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for OSName.
		/// </summary>
		static Delegate cb_getOSName;
		/// <summary>
		/// Cached ID for getOSName.
		/// </summary>
		static IntPtr id_getOSName;
		/// <summary>
		/// Java-to-C# path for OSName.
		/// </summary>
		static IntPtr n_GetOSName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OSName);
		}

		/// <summary>
		/// Handler named in the OSName Register attribute; creates the delegate once.
		/// </summary>
		static Delegate GetGetOSNameHandler ()
		{
			if (cb_getOSName == null)
				cb_getOSName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOSName);
			return cb_getOSName;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getOSName' and count(parameter)=0]"
		public virtual unsafe string OSName {
			[global::Android.Runtime.Register ("getOSName", "()Ljava/lang/String;", "GetGetOSNameHandler")]
			get {
				if (id_getOSName == IntPtr.Zero)
					id_getOSName = JNIEnv.GetMethodID (class_ref, "getOSName", "()Ljava/lang/String;");
				try {

					// Exact type calls virtually; a subclass calls the ThresholdClass
					// implementation nonvirtually.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOSName), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOSName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for ProductBoard.
		/// </summary>
		static Delegate cb_getProductBoard;
		/// <summary>
		/// Cached ID for getProductBoard.
		/// </summary>
		static IntPtr id_getProductBoard;
		/// <summary>
		/// Java-to-C# path for ProductBoard.
		/// </summary>
		static IntPtr n_GetProductBoard (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ProductBoard);
		}

		/// <summary>
		/// Builds the ProductBoard callback on first request.
		/// </summary>
		static Delegate GetGetProductBoardHandler ()
		{
			if (cb_getProductBoard == null)
				cb_getProductBoard = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetProductBoard);
			return cb_getProductBoard;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getProductBoard' and count(parameter)=0]"
		public virtual unsafe string ProductBoard {
			[global::Android.Runtime.Register ("getProductBoard", "()Ljava/lang/String;", "GetGetProductBoardHandler")]
			get {
				if (id_getProductBoard == IntPtr.Zero)
					id_getProductBoard = JNIEnv.GetMethodID (class_ref, "getProductBoard", "()Ljava/lang/String;");
				try {

					// Virtual or nonvirtual call chosen by comparing GetType() with ThresholdType.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getProductBoard), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getProductBoard", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for ProductBrand.
		/// </summary>
		static Delegate cb_getProductBrand;
		/// <summary>
		/// Cached ID for getProductBrand.
		/// </summary>
		static IntPtr id_getProductBrand;
		/// <summary>
		/// Java-to-C# path for ProductBrand, wrapping native__this without ownership.
		/// </summary>
		static IntPtr n_GetProductBrand (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ProductBrand);
		}

		/// <summary>
		/// Lazily builds the ProductBrand callback delegate.
		/// </summary>
		static Delegate GetGetProductBrandHandler ()
		{
			if (cb_getProductBrand == null)
				cb_getProductBrand = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetProductBrand);
			return cb_getProductBrand;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getProductBrand' and count(parameter)=0]"
		public virtual unsafe string ProductBrand {
			[global::Android.Runtime.Register ("getProductBrand", "()Ljava/lang/String;", "GetGetProductBrandHandler")]
			get {
				if (id_getProductBrand == IntPtr.Zero)
					id_getProductBrand = JNIEnv.GetMethodID (class_ref, "getProductBrand", "()Ljava/lang/String;");
				try {

					// Same dispatch rule; the subclass path repeats GetMethodID on each call.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getProductBrand), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getProductBrand", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for ProductDevice.
		/// </summary>
		static Delegate cb_getProductDevice;
		/// <summary>
		/// Cached ID for getProductDevice.
		/// </summary>
		static IntPtr id_getProductDevice;
		/// <summary>
		/// Java-to-C# path for ProductDevice.
		/// </summary>
		static IntPtr n_GetProductDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ProductDevice);
		}

		/// <summary>
		/// Handler named in the ProductDevice Register attribute.
		/// </summary>
		static Delegate GetGetProductDeviceHandler ()
		{
			if (cb_getProductDevice == null)
				cb_getProductDevice = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetProductDevice);
			return cb_getProductDevice;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getProductDevice' and count(parameter)=0]"
		public virtual unsafe string ProductDevice {
			[global::Android.Runtime.Register ("getProductDevice", "()Ljava/lang/String;", "GetGetProductDeviceHandler")]
			get {
				if (id_getProductDevice == IntPtr.Zero)
					id_getProductDevice = JNIEnv.GetMethodID (class_ref, "getProductDevice", "()Ljava/lang/String;");
				try {

					// Virtual call for the exact type, nonvirtual for subclasses.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getProductDevice), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getProductDevice", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for ProductManufacturer.
		/// </summary>
		static Delegate cb_getProductManufacturer;
		/// <summary>
		/// Cached ID for getProductManufacturer.
		/// </summary>
		static IntPtr id_getProductManufacturer;
		/// <summary>
		/// Java-to-C# path for ProductManufacturer.
		/// </summary>
		static IntPtr n_GetProductManufacturer (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ProductManufacturer);
		}

		/// <summary>
		/// Builds the ProductManufacturer callback once.
		/// </summary>
		static Delegate GetGetProductManufacturerHandler ()
		{
			if (cb_getProductManufacturer == null)
				cb_getProductManufacturer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetProductManufacturer);
			return cb_getProductManufacturer;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getProductManufacturer' and count(parameter)=0]"
		public virtual unsafe string ProductManufacturer {
			[global::Android.Runtime.Register ("getProductManufacturer", "()Ljava/lang/String;", "GetGetProductManufacturerHandler")]
			get {
				if (id_getProductManufacturer == IntPtr.Zero)
					id_getProductManufacturer = JNIEnv.GetMethodID (class_ref, "getProductManufacturer", "()Ljava/lang/String;");
				try {

					// Same exact-type versus subclass branch, with TransferLocalRef on the result.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getProductManufacturer), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getProductManufacturer", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for ProductModel.
		/// </summary>
		static Delegate cb_getProductModel;
		/// <summary>
		/// Cached ID for getProductModel.
		/// </summary>
		static IntPtr id_getProductModel;
		/// <summary>
		/// Java-to-C# path for ProductModel.
		/// </summary>
		static IntPtr n_GetProductModel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ProductModel);
		}

		/// <summary>
		/// Lazily builds the ProductModel callback delegate.
		/// </summary>
		static Delegate GetGetProductModelHandler ()
		{
			if (cb_getProductModel == null)
				cb_getProductModel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetProductModel);
			return cb_getProductModel;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getProductModel' and count(parameter)=0]"
		public virtual unsafe string ProductModel {
			[global::Android.Runtime.Register ("getProductModel", "()Ljava/lang/String;", "GetGetProductModelHandler")]
			get {
				if (id_getProductModel == IntPtr.Zero)
					id_getProductModel = JNIEnv.GetMethodID (class_ref, "getProductModel", "()Ljava/lang/String;");
				try {

					// Dispatch as in the other string getters.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getProductModel), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getProductModel", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for ProductName.
		/// </summary>
		static Delegate cb_getProductName;
		/// <summary>
		/// Cached ID for getProductName.
		/// </summary>
		static IntPtr id_getProductName;
		/// <summary>
		/// Java-to-C# path for ProductName.
		/// </summary>
		static IntPtr n_GetProductName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ProductName);
		}

		/// <summary>
		/// Handler named in the ProductName Register attribute.
		/// </summary>
		static Delegate GetGetProductNameHandler ()
		{
			if (cb_getProductName == null)
				cb_getProductName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetProductName);
			return cb_getProductName;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getProductName' and count(parameter)=0]"
		public virtual unsafe string ProductName {
			[global::Android.Runtime.Register ("getProductName", "()Ljava/lang/String;", "GetGetProductNameHandler")]
			get {
				if (id_getProductName == IntPtr.Zero)
					id_getProductName = JNIEnv.GetMethodID (class_ref, "getProductName", "()Ljava/lang/String;");
				try {

					// Virtual call for the exact type, nonvirtual through ThresholdClass
					// otherwise.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getProductName), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getProductName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for UsbState.
		/// </summary>
		static Delegate cb_getUsbState;
		/// <summary>
		/// Cached ID for getUsbState.
		/// </summary>
		static IntPtr id_getUsbState;
		/// <summary>
		/// Java-to-C# path for UsbState.
		/// </summary>
		static IntPtr n_GetUsbState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.UsbState);
		}

		/// <summary>
		/// Builds the UsbState callback on first request.
		/// </summary>
		static Delegate GetGetUsbStateHandler ()
		{
			if (cb_getUsbState == null)
				cb_getUsbState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUsbState);
			return cb_getUsbState;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getUsbState' and count(parameter)=0]"
		public virtual unsafe string UsbState {
			[global::Android.Runtime.Register ("getUsbState", "()Ljava/lang/String;", "GetGetUsbStateHandler")]
			get {
				if (id_getUsbState == IntPtr.Zero)
					id_getUsbState = JNIEnv.GetMethodID (class_ref, "getUsbState", "()Ljava/lang/String;");
				try {

					// Same dispatch rule as the other getters.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getUsbState), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUsbState", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for WifiInterface.
		/// </summary>
		static Delegate cb_getWifiInterface;
		/// <summary>
		/// Cached ID for getWifiInterface.
		/// </summary>
		static IntPtr id_getWifiInterface;
		/// <summary>
		/// Java-to-C# path for WifiInterface.
		/// </summary>
		static IntPtr n_GetWifiInterface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.WifiInterface);
		}

		/// <summary>
		/// Lazily builds the WifiInterface callback delegate.
		/// </summary>
		static Delegate GetGetWifiInterfaceHandler ()
		{
			if (cb_getWifiInterface == null)
				cb_getWifiInterface = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWifiInterface);
			return cb_getWifiInterface;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getWifiInterface' and count(parameter)=0]"
		public virtual unsafe string WifiInterface {
			[global::Android.Runtime.Register ("getWifiInterface", "()Ljava/lang/String;", "GetGetWifiInterfaceHandler")]
			get {
				if (id_getWifiInterface == IntPtr.Zero)
					id_getWifiInterface = JNIEnv.GetMethodID (class_ref, "getWifiInterface", "()Ljava/lang/String;");
				try {

					// Exact type calls virtually; a subclass calls the Java implementation
					// nonvirtually.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getWifiInterface), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getWifiInterface", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for the one-argument getNetworkConnectionType. The field names carry the
		/// parameter type so an overload with a different signature would get its own cache.
		/// </summary>
		static Delegate cb_getNetworkConnectionType_Landroid_content_Context_;
		/// <summary>
		/// Cached ID for getNetworkConnectionType(Context).
		/// </summary>
		static IntPtr id_getNetworkConnectionType_Landroid_content_Context_;
		/// <summary>
		/// Java-to-C# path with one argument: native_p0 is the Java Context reference, passed
		/// alongside native__this.
		/// </summary>
		static IntPtr n_GetNetworkConnectionType_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is wrapped as a C# Context with DoNotTransfer, since that reference
			// also belongs to the JNI caller.
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetNetworkConnectionType (p0));
		}

		/// <summary>
		/// Builds the callback typed Func&lt;IntPtr, IntPtr, IntPtr, IntPtr&gt;: environment, this,
		/// the Context argument, and the returned string reference.
		/// </summary>
		static Delegate GetGetNetworkConnectionType_Landroid_content_Context_Handler ()
		{
			if (cb_getNetworkConnectionType_Landroid_content_Context_ == null)
				cb_getNetworkConnectionType_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetNetworkConnectionType_Landroid_content_Context_);
			return cb_getNetworkConnectionType_Landroid_content_Context_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='getNetworkConnectionType' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getNetworkConnectionType", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetNetworkConnectionType_Landroid_content_Context_Handler")]
		public virtual unsafe string GetNetworkConnectionType (global::Android.Content.Context p0)
		{
			// Signature (Landroid/content/Context;)Ljava/lang/String; takes one Context and
			// returns a String.
			if (id_getNetworkConnectionType_Landroid_content_Context_ == IntPtr.Zero)
				id_getNetworkConnectionType_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "getNetworkConnectionType", "(Landroid/content/Context;)Ljava/lang/String;");
			try {

				// p0 is passed to Java as a JValue built from the Context wrapper. The dispatch
				// rule is the same as for the getters: virtual call for the exact type, nonvirtual
				// through ThresholdClass for a subclass.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getNetworkConnectionType_Landroid_content_Context_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNetworkConnectionType", "(Landroid/content/Context;)Ljava/lang/String;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for isEmulator(Context).
		/// </summary>
		static Delegate cb_isEmulator_Landroid_content_Context_;
		/// <summary>
		/// Cached ID for isEmulator(Context); zero until the first call.
		/// </summary>
		static IntPtr id_isEmulator_Landroid_content_Context_;
		/// <summary>
		/// Java-to-C# path: wraps both this and the Context argument without ownership, then
		/// returns the managed bool result directly.
		/// </summary>
		static bool n_IsEmulator_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo __this = global::Java.Lang.Object.GetObject<global::Com.Alipay.Security.Mobile.Module.Deviceinfo.EnvironmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.IsEmulator (p0);
		}

		/// <summary>
		/// Builds the callback typed Func&lt;IntPtr, IntPtr, IntPtr, bool&gt; to match one object
		/// argument and a boolean return.
		/// </summary>
		static Delegate GetIsEmulator_Landroid_content_Context_Handler ()
		{
			if (cb_isEmulator_Landroid_content_Context_ == null)
				cb_isEmulator_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsEmulator_Landroid_content_Context_);
			return cb_isEmulator_Landroid_content_Context_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alipay.security.mobile.module.deviceinfo']/class[@name='EnvironmentInfo']/method[@name='isEmulator' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("isEmulator", "(Landroid/content/Context;)Z", "GetIsEmulator_Landroid_content_Context_Handler")]
		public virtual unsafe bool IsEmulator (global::Android.Content.Context p0)
		{
			// Signature (Landroid/content/Context;)Z: one Context argument, Java boolean result.
			if (id_isEmulator_Landroid_content_Context_ == IntPtr.Zero)
				id_isEmulator_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "isEmulator", "(Landroid/content/Context;)Z");
			try {

				// CallBooleanMethod passes the Context as a JValue and returns a bool with no
				// reference to release; subclasses take the nonvirtual path with an ID looked up
				// on ThresholdClass.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isEmulator_Landroid_content_Context_, new JValue (p0));
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isEmulator", "(Landroid/content/Context;)Z"), new JValue (p0));
			} finally {
			}
		}
	}
}
