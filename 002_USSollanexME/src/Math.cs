/*
 * Gives C# access to static members of the engine's Java Math class: a read-only earth-radius
 * constant and helpers that take Location, PointF and numeric arguments. Every member calls into
 * Java through JNI, and the C# side does none of the arithmetic itself. The class reference and
 * each static method ID are resolved on first use and cached in static fields. Each method-ID
 * field name includes its JNI signature, so overloads cannot share a slot.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	/// <summary>
	/// Great-circle geometry on the engine's earth model; distances in nautical miles, angles in degrees.
	/// </summary>
	[Register ("us/sollanex/me/Math", DoNotGenerateAcw = true)]
	public sealed class Math : Java.Lang.Object
	{
		/// <summary>
		/// Cached static field and method IDs; each stays zero until its member is first used.
		/// </summary>
		static IntPtr earthRadiusInMeters_jfieldId;
		static IntPtr id_courseFromLocation_Lus_sollanex_me_Location_Lus_sollanex_me_Location_;
		static IntPtr id_locationOnRadial_Lus_sollanex_me_Location_DD;
		static IntPtr id_nauticalMilesInRoute_arrayLus_sollanex_me_Location_;
		static IntPtr id_pointBetween_Landroid_graphics_PointF_Landroid_graphics_PointF_F;
		static IntPtr id_toRadians_D;
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/Math", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (Math); }
		}

		/// <summary>
		/// Only the runtime creates instances, to wrap Java objects; no public constructor is
		/// bound, and the useful members are all static.
		/// </summary>
		internal Math (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("earthRadiusInMeters")]
		public static double EarthRadiusInMeters {
			get {
				if (earthRadiusInMeters_jfieldId == IntPtr.Zero)
					earthRadiusInMeters_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "earthRadiusInMeters", "D");
				// Static fields are read against the class reference rather than an instance
				// handle, and with no setter the value can only be read.
				return JNIEnv.GetStaticDoubleField (class_ref, earthRadiusInMeters_jfieldId);
			}
		}

		[Register ("courseFromLocation", "(Lus/sollanex/me/Location;Lus/sollanex/me/Location;)D", "")]
		public static unsafe double CourseFromLocation (Location p0, Location p1)
		{
			if (id_courseFromLocation_Lus_sollanex_me_Location_Lus_sollanex_me_Location_ == IntPtr.Zero)
				id_courseFromLocation_Lus_sollanex_me_Location_Lus_sollanex_me_Location_ = JNIEnv.GetStaticMethodID (class_ref, "courseFromLocation", "(Lus/sollanex/me/Location;Lus/sollanex/me/Location;)D");
			// Both Location arguments travel as their Java handles in a stack block that is valid
			// only for this call.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return JNIEnv.CallStaticDoubleMethod (class_ref, id_courseFromLocation_Lus_sollanex_me_Location_Lus_sollanex_me_Location_, __args);
		}

		[Register ("locationOnRadial", "(Lus/sollanex/me/Location;DD)Lus/sollanex/me/Location;", "")]
		public static unsafe Location LocationOnRadial (Location p0, double p1, double p2)
		{
			if (id_locationOnRadial_Lus_sollanex_me_Location_DD == IntPtr.Zero)
				id_locationOnRadial_Lus_sollanex_me_Location_DD = JNIEnv.GetStaticMethodID (class_ref, "locationOnRadial", "(Lus/sollanex/me/Location;DD)Lus/sollanex/me/Location;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			// GetObject takes over the returned local reference, so each call yields a Location
			// wrapper without leaving references behind.
			return global::Java.Lang.Object.GetObject<Location> (JNIEnv.CallStaticObjectMethod (class_ref, id_locationOnRadial_Lus_sollanex_me_Location_DD, __args), JniHandleOwnership.TransferLocalRef);
		}

		[Register ("nauticalMilesInRoute", "([Lus/sollanex/me/Location;)D", "")]
		public static unsafe double NauticalMilesInRoute (Location[] p0)
		{
			if (id_nauticalMilesInRoute_arrayLus_sollanex_me_Location_ == IntPtr.Zero)
				id_nauticalMilesInRoute_arrayLus_sollanex_me_Location_ = JNIEnv.GetStaticMethodID (class_ref, "nauticalMilesInRoute", "([Lus/sollanex/me/Location;)D");
			// The managed array is copied into a new Java array that exists only for this call.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				double __ret = JNIEnv.CallStaticDoubleMethod (class_ref, id_nauticalMilesInRoute_arrayLus_sollanex_me_Location_, __args);
				// After the call, the Java array's contents are copied back into p0, so any
				// element the Java method replaced shows up in the caller's array; a null p0 skips
				// this copy-back.
				if (p0 != null)
					JNIEnv.CopyArray (native_p0, p0);
				return __ret;
			} finally {
				// The temporary Java array reference is freed in finally, also when the Java call
				// throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("pointBetween", "(Landroid/graphics/PointF;Landroid/graphics/PointF;F)Landroid/graphics/PointF;", "")]
		public static unsafe Android.Graphics.PointF PointBetween (Android.Graphics.PointF p0, Android.Graphics.PointF p1, float p2)
		{
			if (id_pointBetween_Landroid_graphics_PointF_Landroid_graphics_PointF_F == IntPtr.Zero)
				id_pointBetween_Landroid_graphics_PointF_Landroid_graphics_PointF_F = JNIEnv.GetStaticMethodID (class_ref, "pointBetween", "(Landroid/graphics/PointF;Landroid/graphics/PointF;F)Landroid/graphics/PointF;");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// p2 is passed as a JNI float alongside the handles of the two PointF arguments.
			__args [2] = new JValue (p2);
			return global::Java.Lang.Object.GetObject<Android.Graphics.PointF> (JNIEnv.CallStaticObjectMethod (class_ref, id_pointBetween_Landroid_graphics_PointF_Landroid_graphics_PointF_F, __args), JniHandleOwnership.TransferLocalRef);
		}

		[Register ("toRadians", "(D)D", "")]
		public static unsafe double ToRadians (double p0)
		{
			if (id_toRadians_D == IntPtr.Zero)
				id_toRadians_D = JNIEnv.GetStaticMethodID (class_ref, "toRadians", "(D)D");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Even this simple conversion crosses into Java on every call, so each use pays the
			// JNI call cost.
			return JNIEnv.CallStaticDoubleMethod (class_ref, id_toRadians_D, __args);
		}
	}
}
