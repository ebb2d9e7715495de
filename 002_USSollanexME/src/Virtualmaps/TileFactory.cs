/*
 * Wraps a Java tile-provider class through JNI, so C# code can create it, read or write its
 * mapView field, and call addWorker, deleteStaleRequests, finishTile, queueWork, requestTile and
 * getNextRequest on the Java object behind Handle. Each outgoing call looks up its JNI field or
 * method ID on first use and caches it in a static field. The reverse path goes from Java to a
 * static n_ method. The runtime finds that method through the handler getter named in each
 * Register attribute. The n_ method resolves the managed wrapper from the Java this pointer and
 * calls the virtual C# member, so a C# subclass override runs when Java invokes it. The
 * constructor must attach a Java object to Handle before any other member is used.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Virtualmaps
{
	// Metadata.xml XPath class reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']"
	[global::Android.Runtime.Register ("us/sollanex/me/virtualmaps/TileFactory", DoNotGenerateAcw=true)]
	public class TileFactory : global::Java.Lang.Object, global::US.Sollanex.ME.Virtualmaps.ITileProvider {

		/// <summary>
		/// Cached JNI field ID for mapView, shared by the getter and setter. IntPtr.Zero means it
		/// has not been looked up yet.
		/// </summary>
		static IntPtr mapView_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']/field[@name='mapView']"
		[Register ("mapView")]
		protected global::US.Sollanex.ME.MapView MapView {
			get {
				// The type signature must name the Java field's exact type, or GetFieldID cannot
				// resolve the field.
				if (mapView_jfieldId == IntPtr.Zero)
					mapView_jfieldId = JNIEnv.GetFieldID (class_ref, "mapView", "Lus/sollanex/me/MapView;");
				// GetObjectField returns a new local reference that the caller must release.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mapView_jfieldId);
				// TransferLocalRef hands that local reference to the managed wrapper, so it is
				// released rather than left in the JNI local reference table.
				return global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mapView_jfieldId == IntPtr.Zero)
					mapView_jfieldId = JNIEnv.GetFieldID (class_ref, "mapView", "Lus/sollanex/me/MapView;");
				// ToLocalJniHandle creates a separate local reference for the value. The finally
				// block deletes it even if SetField throws, so repeated sets do not fill the local
				// reference table.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mapView_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Holds the Java class reference. FindClass fills it through ref on the first class_ref
		/// access and reuses it afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("us/sollanex/me/virtualmaps/TileFactory", ref java_class_handle);
			}
		}

		/// <summary>
		/// Every method compares GetType() with ThresholdType; for a subclass it uses this class to
		/// pick the Java implementation to call non-virtually.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TileFactory); }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists; transfer states whether this
		/// wrapper takes over the given reference.
		/// </summary>
		protected TileFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the Java constructor that takes a MapView.
		/// </summary>
		static IntPtr id_ctor_Lus_sollanex_me_MapView_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']/constructor[@name='TileFactory' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.MapView']]"
		[Register (".ctor", "(Lus/sollanex/me/MapView;)V", "")]
		public unsafe TileFactory (global::US.Sollanex.ME.MapView p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so a non-zero Handle means a Java object is
			// already attached; returning here avoids creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			// A one-slot argument buffer on the stack holds the JNI form of the single MapView
			// argument for both construction paths.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// For a C# subclass, StartCreateInstance uses the managed type so that the subclass's
			// own Java peer class is instantiated, letting its Java overrides call back into C#.
			if (GetType () != typeof (TileFactory)) {
				// Handle is set between allocation and FinishCreateInstance, which runs the Java
				// constructor body. Any callback made from inside that constructor can then find
				// this wrapper.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/MapView;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/MapView;)V", __args);
				return;
			}

			// The exact TileFactory path uses the cached "<init>" method ID on the class reference
			// instead of a managed-type lookup.
			if (id_ctor_Lus_sollanex_me_MapView_ == IntPtr.Zero)
				id_ctor_Lus_sollanex_me_MapView_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/MapView;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lus_sollanex_me_MapView_, __args),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lus_sollanex_me_MapView_, __args);
		}

		/// <summary>
		/// Keeps the callback delegate in a static field, so it is created once and stays
		/// referenced for as long as Java may invoke it.
		/// </summary>
		static Delegate cb_getNextRequest;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this getter, by the name given in the Register attribute on
		/// NextRequest, when it binds the Java method to managed code.
		/// </summary>
		static Delegate GetGetNextRequestHandler ()
		{
			if (cb_getNextRequest == null)
				cb_getNextRequest = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNextRequest);
			return cb_getNextRequest;
		}

		/// <summary>
		/// JNI entry point for getNextRequest. It looks up the wrapper for the Java this pointer
		/// with DoNotTransfer, because that reference belongs to the JNI caller.
		/// </summary>
		static IntPtr n_GetNextRequest (IntPtr jnienv, IntPtr native__this)
		{
			global::US.Sollanex.ME.Virtualmaps.TileFactory __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The result goes back to Java as a new local reference, which the Java side then
			// owns.
			return JNIEnv.ToLocalJniHandle (__this.NextRequest);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID of getNextRequest, used only when the instance is exactly TileFactory.
		/// </summary>
		static IntPtr id_getNextRequest;
		protected virtual unsafe global::US.Sollanex.ME.Virtualmaps.TileProviderRequest NextRequest {
			// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']/method[@name='getNextRequest' and count(parameter)=0]"
			[Register ("getNextRequest", "()Lus/sollanex/me/virtualmaps/TileProviderRequest;", "GetGetNextRequestHandler")]
			get {
				if (id_getNextRequest == IntPtr.Zero)
					id_getNextRequest = JNIEnv.GetMethodID (class_ref, "getNextRequest", "()Lus/sollanex/me/virtualmaps/TileProviderRequest;");
				// With the exact type, a virtual Java call is correct. A subclass instead calls
				// non-virtually on ThresholdClass. Suppose an override calls base.NextRequest: a
				// virtual call would reach the Java peer override, then n_GetNextRequest, then the
				// C# override again, and recurse without end.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileProviderRequest> (JNIEnv.CallObjectMethod  (Handle, id_getNextRequest), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileProviderRequest> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNextRequest", "()Lus/sollanex/me/virtualmaps/TileProviderRequest;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the addWorker callback, created once by the getter below.
		/// </summary>
		static Delegate cb_addWorker_Lus_sollanex_me_virtualmaps_TileWorker_;
#pragma warning disable 0169
		static Delegate GetAddWorker_Lus_sollanex_me_virtualmaps_TileWorker_Handler ()
		{
			if (cb_addWorker_Lus_sollanex_me_virtualmaps_TileWorker_ == null)
				cb_addWorker_Lus_sollanex_me_virtualmaps_TileWorker_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddWorker_Lus_sollanex_me_virtualmaps_TileWorker_);
			return cb_addWorker_Lus_sollanex_me_virtualmaps_TileWorker_;
		}

		/// <summary>
		/// Both the this pointer and the TileWorker argument are owned by the Java caller, so each
		/// is wrapped with DoNotTransfer and neither is deleted here.
		/// </summary>
		static void n_AddWorker_Lus_sollanex_me_virtualmaps_TileWorker_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::US.Sollanex.ME.Virtualmaps.TileFactory __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::US.Sollanex.ME.Virtualmaps.TileWorker p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileWorker> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddWorker (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID of addWorker for calls on an exact TileFactory.
		/// </summary>
		static IntPtr id_addWorker_Lus_sollanex_me_virtualmaps_TileWorker_;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']/method[@name='addWorker' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.virtualmaps.TileWorker']]"
		[Register ("addWorker", "(Lus/sollanex/me/virtualmaps/TileWorker;)V", "GetAddWorker_Lus_sollanex_me_virtualmaps_TileWorker_Handler")]
		public virtual unsafe void AddWorker (global::US.Sollanex.ME.Virtualmaps.TileWorker p0)
		{
			if (id_addWorker_Lus_sollanex_me_virtualmaps_TileWorker_ == IntPtr.Zero)
				id_addWorker_Lus_sollanex_me_virtualmaps_TileWorker_ = JNIEnv.GetMethodID (class_ref, "addWorker", "(Lus/sollanex/me/virtualmaps/TileWorker;)V");
			// The TileWorker's Java handle is packed into a one-element JValue buffer on the stack
			// for the JNI call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Same dispatch rule as NextRequest, so a C# override can call base.AddWorker without
			// recursing.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addWorker_Lus_sollanex_me_virtualmaps_TileWorker_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addWorker", "(Lus/sollanex/me/virtualmaps/TileWorker;)V"), __args);
		}

		/// <summary>
		/// Cached delegate for deleteStaleRequests, which takes no arguments besides the JNI
		/// environment and this.
		/// </summary>
		static Delegate cb_deleteStaleRequests;
#pragma warning disable 0169
		static Delegate GetDeleteStaleRequestsHandler ()
		{
			if (cb_deleteStaleRequests == null)
				cb_deleteStaleRequests = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DeleteStaleRequests);
			return cb_deleteStaleRequests;
		}

		/// <summary>
		/// Entry point from Java; it forwards to the virtual DeleteStaleRequests so a C# override
		/// runs.
		/// </summary>
		static void n_DeleteStaleRequests (IntPtr jnienv, IntPtr native__this)
		{
			global::US.Sollanex.ME.Virtualmaps.TileFactory __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DeleteStaleRequests ();
		}
#pragma warning restore 0169

		static IntPtr id_deleteStaleRequests;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']/method[@name='deleteStaleRequests' and count(parameter)=0]"
		[Register ("deleteStaleRequests", "()V", "GetDeleteStaleRequestsHandler")]
		public virtual unsafe void DeleteStaleRequests ()
		{
			// Lazy lookup of the parameterless "()V" method ID.
			if (id_deleteStaleRequests == IntPtr.Zero)
				id_deleteStaleRequests = JNIEnv.GetMethodID (class_ref, "deleteStaleRequests", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_deleteStaleRequests);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "deleteStaleRequests", "()V"));
		}

		/// <summary>
		/// Cached delegate for the finishTile callback.
		/// </summary>
		static Delegate cb_finishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;
#pragma warning disable 0169
		static Delegate GetFinishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_Handler ()
		{
			if (cb_finishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ == null)
				cb_finishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_FinishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_);
			return cb_finishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;
		}

		/// <summary>
		/// The TileProviderRequest reference comes from the Java caller and is wrapped without
		/// taking ownership.
		/// </summary>
		static void n_FinishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::US.Sollanex.ME.Virtualmaps.TileFactory __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::US.Sollanex.ME.Virtualmaps.TileProviderRequest p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileProviderRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.FinishTile (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID of finishTile for calls on an exact TileFactory.
		/// </summary>
		static IntPtr id_finishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']/method[@name='finishTile' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.virtualmaps.TileProviderRequest']]"
		[Register ("finishTile", "(Lus/sollanex/me/virtualmaps/TileProviderRequest;)V", "GetFinishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_Handler")]
		public virtual unsafe void FinishTile (global::US.Sollanex.ME.Virtualmaps.TileProviderRequest p0)
		{
			if (id_finishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ == IntPtr.Zero)
				id_finishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ = JNIEnv.GetMethodID (class_ref, "finishTile", "(Lus/sollanex/me/virtualmaps/TileProviderRequest;)V");
			// One JValue carries the request's handle to the Java method.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// A subclass reaches the Java implementation non-virtually, the same as the other
			// methods.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_finishTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "finishTile", "(Lus/sollanex/me/virtualmaps/TileProviderRequest;)V"), __args);
		}

		/// <summary>
		/// Cached delegate for queueWork. The method is protected, so only this class or a subclass
		/// invokes it from C#.
		/// </summary>
		static Delegate cb_queueWork;
#pragma warning disable 0169
		static Delegate GetQueueWorkHandler ()
		{
			if (cb_queueWork == null)
				cb_queueWork = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_QueueWork);
			return cb_queueWork;
		}

		/// <summary>
		/// Java calls this when it invokes queueWork, and it forwards to the C# virtual, which may
		/// be overridden.
		/// </summary>
		static void n_QueueWork (IntPtr jnienv, IntPtr native__this)
		{
			global::US.Sollanex.ME.Virtualmaps.TileFactory __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.QueueWork ();
		}
#pragma warning restore 0169

		static IntPtr id_queueWork;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']/method[@name='queueWork' and count(parameter)=0]"
		[Register ("queueWork", "()V", "GetQueueWorkHandler")]
		protected virtual unsafe void QueueWork ()
		{
			// Lazy lookup of the queueWork method ID.
			if (id_queueWork == IntPtr.Zero)
				id_queueWork = JNIEnv.GetMethodID (class_ref, "queueWork", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_queueWork);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "queueWork", "()V"));
		}

		/// <summary>
		/// Cached delegate for the requestTile callback.
		/// </summary>
		static Delegate cb_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;
#pragma warning disable 0169
		static Delegate GetRequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_Handler ()
		{
			if (cb_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ == null)
				cb_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_);
			return cb_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;
		}

		/// <summary>
		/// Entry point for requestTile. Neither incoming reference is owned here, so both use
		/// DoNotTransfer.
		/// </summary>
		static void n_RequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::US.Sollanex.ME.Virtualmaps.TileFactory __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::US.Sollanex.ME.Virtualmaps.TileProviderRequest p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Virtualmaps.TileProviderRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RequestTile (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID of requestTile for calls on an exact TileFactory.
		/// </summary>
		static IntPtr id_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.virtualmaps']/class[@name='TileFactory']/method[@name='requestTile' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.virtualmaps.TileProviderRequest']]"
		[Register ("requestTile", "(Lus/sollanex/me/virtualmaps/TileProviderRequest;)V", "GetRequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_Handler")]
		public virtual unsafe void RequestTile (global::US.Sollanex.ME.Virtualmaps.TileProviderRequest p0)
		{
			if (id_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ == IntPtr.Zero)
				id_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ = JNIEnv.GetMethodID (class_ref, "requestTile", "(Lus/sollanex/me/virtualmaps/TileProviderRequest;)V");
			// Packs the request handle into a one-element stack buffer for the JNI call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Same rule as the other methods: virtual dispatch for the exact type, and a
			// non-virtual call on ThresholdClass for subclasses to avoid re-entering their
			// override.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "requestTile", "(Lus/sollanex/me/virtualmaps/TileProviderRequest;)V"), __args);
		}
	}
}
