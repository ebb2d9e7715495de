/*
 * Binds a Java line-style object whose outline and stroke colours and widths are read and written
 * directly as Java fields through JNI. A parameterless constructor and a constructor that takes
 * another LineStyle each create a new Java instance, and each uses its own constructor ID, cached
 * by signature. The class reference and the field and method IDs are looked up once and then kept
 * in statics shared by all instances.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Styles
{
	[Register ("us/sollanex/me/styles/LineStyle", DoNotGenerateAcw = true)]
	public sealed class LineStyle : Java.Lang.Object
	{
		static IntPtr id_outlineColor;
		static IntPtr id_outlineWidth;
		static IntPtr id_strokeColor;
		static IntPtr id_strokeWidth;
		static IntPtr id_ctor;
		/// <summary>
		/// This separate slot holds the one-argument constructor's ID; reusing id_ctor would invoke
		/// the parameterless Java constructor instead.
		/// </summary>
		static IntPtr id_ctor_Lus_sollanex_me_styles_LineStyle_;
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/styles/LineStyle", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (LineStyle); }
		}

		internal LineStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("outlineColor")]
		public int OutlineColor {
			get {
				if (id_outlineColor == IntPtr.Zero)
					id_outlineColor = JNIEnv.GetFieldID (class_ref, "outlineColor", "I");
				// Colours are stored as JNI "I" ints and widths as "F" floats; values pass through
				// unchanged, with no conversion or range check here.
				return JNIEnv.GetIntField (Handle, id_outlineColor);
			}
			set {
				if (id_outlineColor == IntPtr.Zero)
					id_outlineColor = JNIEnv.GetFieldID (class_ref, "outlineColor", "I");
				JNIEnv.SetField (Handle, id_outlineColor, value);
			}
		}

		[Register ("outlineWidth")]
		public float OutlineWidth {
			get {
				if (id_outlineWidth == IntPtr.Zero)
					id_outlineWidth = JNIEnv.GetFieldID (class_ref, "outlineWidth", "F");
				return JNIEnv.GetFloatField (Handle, id_outlineWidth);
			}
			set {
				if (id_outlineWidth == IntPtr.Zero)
					id_outlineWidth = JNIEnv.GetFieldID (class_ref, "outlineWidth", "F");
				JNIEnv.SetField (Handle, id_outlineWidth, value);
			}
		}

		[Register ("strokeColor")]
		public int StrokeColor {
			get {
				if (id_strokeColor == IntPtr.Zero)
					id_strokeColor = JNIEnv.GetFieldID (class_ref, "strokeColor", "I");
				return JNIEnv.GetIntField (Handle, id_strokeColor);
			}
			set {
				if (id_strokeColor == IntPtr.Zero)
					id_strokeColor = JNIEnv.GetFieldID (class_ref, "strokeColor", "I");
				JNIEnv.SetField (Handle, id_strokeColor, value);
			}
		}

		[Register ("strokeWidth")]
		public float StrokeWidth {
			get {
				if (id_strokeWidth == IntPtr.Zero)
					id_strokeWidth = JNIEnv.GetFieldID (class_ref, "strokeWidth", "F");
				return JNIEnv.GetFloatField (Handle, id_strokeWidth);
			}
			set {
				if (id_strokeWidth == IntPtr.Zero)
					id_strokeWidth = JNIEnv.GetFieldID (class_ref, "strokeWidth", "F");
				JNIEnv.SetField (Handle, id_strokeWidth, value);
			}
		}

		[Register (".ctor", "()V", "")]
		public unsafe LineStyle () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means the wrapper is bound to a Java object, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (LineStyle)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// The object is allocated and its handle stored before the Java constructor runs, so
			// the wrapper is registered during construction.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}

		[Register (".ctor", "(Lus/sollanex/me/styles/LineStyle;)V", "")]
		public unsafe LineStyle (LineStyle p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the wrapper is already bound to a Java object, as in the
			// parameterless constructor.
			if (Handle != IntPtr.Zero)
				return;

			// The argument block is filled before the branch so both creation paths pass the same
			// p0 handle; it sits on the stack and lasts only for this constructor.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () != typeof (LineStyle)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/styles/LineStyle;)V", __args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/styles/LineStyle;)V", __args);
				return;
			}

			if (id_ctor_Lus_sollanex_me_styles_LineStyle_ == IntPtr.Zero)
				id_ctor_Lus_sollanex_me_styles_LineStyle_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/styles/LineStyle;)V");
			// The Java constructor with signature (LineStyle)V receives p0's handle, and what it
			// takes from p0 is decided on the Java side.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lus_sollanex_me_styles_LineStyle_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lus_sollanex_me_styles_LineStyle_, __args);
		}
	}
}
