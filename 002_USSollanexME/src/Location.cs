/*
 * Wraps the Java Location class. Latitude and Longitude read and write the Java object's double
 * fields directly. Three constructors create a new Java instance: an empty one, one from two
 * doubles, or one from another Location. Field and constructor IDs are looked up on first use and
 * kept in static fields shared by all instances.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	/// <summary>
	/// A geographic position in degrees.
	/// </summary>
	[Register ("us/sollanex/me/Location", DoNotGenerateAcw = true)]
	public sealed class Location : Java.Lang.Object
	{
		/// <summary>
		/// Each property's getter and setter share one field ID, so whichever runs first fills it
		/// for both.
		/// </summary>
		static IntPtr id_latitude;
		static IntPtr id_longitude;
		static IntPtr id_ctor;
		static IntPtr id_ctor_DD;
		static IntPtr id_ctor_Lus_sollanex_me_Location_;
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/Location", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (Location); }
		}

		internal Location (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("latitude")]
		public double Latitude {
			get {
				if (id_latitude == IntPtr.Zero)
					id_latitude = JNIEnv.GetFieldID (class_ref, "latitude", "D");
				// Every read goes to the Java field; no value is cached on the managed side.
				return JNIEnv.GetDoubleField (Handle, id_latitude);
			}
			set {
				if (id_latitude == IntPtr.Zero)
					id_latitude = JNIEnv.GetFieldID (class_ref, "latitude", "D");
				JNIEnv.SetField (Handle, id_latitude, value);
			}
		}

		[Register ("longitude")]
		public double Longitude {
			get {
				if (id_longitude == IntPtr.Zero)
					id_longitude = JNIEnv.GetFieldID (class_ref, "longitude", "D");
				return JNIEnv.GetDoubleField (Handle, id_longitude);
			}
			set {
				if (id_longitude == IntPtr.Zero)
					id_longitude = JNIEnv.GetFieldID (class_ref, "longitude", "D");
				JNIEnv.SetField (Handle, id_longitude, value);
			}
		}

		[Register (".ctor", "()V", "")]
		public unsafe Location () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already present means a Java instance exists for this object, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass gets the Java class registered for it, built with the same "()V"
			// constructor signature.
			if (GetType () != typeof (Location)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}

		[Register (".ctor", "(DD)V", "")]
		public unsafe Location (double p0, double p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The arguments are prepared before the subclass check because both creation paths
			// pass them.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			if (GetType () != typeof (Location)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(DD)V", __args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(DD)V", __args);
				return;
			}

			// The (DD)V constructor has its own cached ID, separate from the no-argument one.
			if (id_ctor_DD == IntPtr.Zero)
				id_ctor_DD = JNIEnv.GetMethodID (class_ref, "<init>", "(DD)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_DD, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_DD, __args);
		}

		[Register (".ctor", "(Lus/sollanex/me/Location;)V", "")]
		public unsafe Location (Location p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			JValue* __args = stackalloc JValue [1];
			// The other Location is passed by its Java handle, and the Java constructor decides
			// what is copied from it.
			__args [0] = new JValue (p0);
			if (GetType () != typeof (Location)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/Location;)V", __args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/Location;)V", __args);
				return;
			}

			if (id_ctor_Lus_sollanex_me_Location_ == IntPtr.Zero)
				id_ctor_Lus_sollanex_me_Location_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/Location;)V");
			// As in the other constructors, SetHandle sits between allocation and the constructor
			// call, so the wrapper owns the new object while the Java constructor runs.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lus_sollanex_me_Location_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lus_sollanex_me_Location_, __args);
		}
	}
}
