/*
 * Wraps a Java polygon style object so C# code can read and write its colour and width fields
 * through JNI. Colours are Java `int` fields and widths are `float` fields, all accessed by value
 * with no references to release. Field and constructor IDs are resolved on first use and cached in
 * statics shared by all instances, and `class_ref` resolves the Java class once through
 * `FindClass`. There are two constructors, one with no arguments and one that takes another style.
 */
using System;

using Android.Runtime;

namespace US.Sollanex.ME.Styles
{
    [Register("us/sollanex/me/styles/PolygonStyle", DoNotGenerateAcw = true)]
    public sealed class PolygonStyle : Java.Lang.Object
    {
        /// <summary>
        /// Lazily filled JNI field IDs, one per Java field. Once set, they are reused by every
        /// instance.
        /// </summary>
        static IntPtr id_fillColor;
        static IntPtr id_outlineColor;
        static IntPtr id_outlineWidth;
        static IntPtr id_strokeColor;
        static IntPtr id_strokeWidth;

        internal static IntPtr java_class_handle;
        static IntPtr id_ctor;
        static IntPtr id_ctor_PolygonStyle;

        [Register("fillColor")]
        public int FillColor
        {
            get
            {
                // The signature "I" marks a Java `int`, so `GetIntField` and the int overload of
                // `SetField` must be used together.
                if (id_fillColor == IntPtr.Zero)
                    id_fillColor = JNIEnv.GetFieldID (class_ref, "fillColor", "I");
                return JNIEnv.GetIntField (Handle, id_fillColor);
            }

            set
            {
                if (id_fillColor == IntPtr.Zero)
                    id_fillColor = JNIEnv.GetFieldID (class_ref, "fillColor", "I");
                JNIEnv.SetField (Handle, id_fillColor, value);
            }
        }

        [Register("outlineColor")]
        public int OutlineColor
        {
            get
            {
                if (id_outlineColor == IntPtr.Zero)
                    id_outlineColor = JNIEnv.GetFieldID (class_ref, "outlineColor", "I");
                return JNIEnv.GetIntField (Handle, id_outlineColor);
            }

            set
            {
                if (id_outlineColor == IntPtr.Zero)
                    id_outlineColor = JNIEnv.GetFieldID (class_ref, "outlineColor", "I");
                JNIEnv.SetField (Handle, id_outlineColor, value);
            }
        }

        [Register("outlineWidth")]
        public float OutlineWidth
        {
            get
            {
                // "F" marks a Java `float`. Using the wrong signature here would make `GetFieldID`
                // fail at run time.
                if (id_outlineWidth == IntPtr.Zero)
                    id_outlineWidth = JNIEnv.GetFieldID (class_ref, "outlineWidth", "F");
                return JNIEnv.GetFloatField (Handle, id_outlineWidth);
            }

            set
            {
                if (id_outlineWidth == IntPtr.Zero)
                    id_outlineWidth = JNIEnv.GetFieldID (class_ref, "outlineWidth", "F");
                JNIEnv.SetField (Handle, id_outlineWidth, value);
            }
        }

        [Register("strokeColor")]
        public int StrokeColor
        {
            get
            {
                if (id_strokeColor == IntPtr.Zero)
                    id_strokeColor = JNIEnv.GetFieldID (class_ref, "strokeColor", "I");
                return JNIEnv.GetIntField (Handle, id_strokeColor);
            }

            set
            {
                if (id_strokeColor == IntPtr.Zero)
                    id_strokeColor = JNIEnv.GetFieldID (class_ref, "strokeColor", "I");
                JNIEnv.SetField (Handle, id_strokeColor, value);
            }
        }

        [Register("strokeWidth")]
        public float StrokeWidth
        {
            get
            {
                if (id_strokeWidth == IntPtr.Zero)
                    id_strokeWidth = JNIEnv.GetFieldID (class_ref, "strokeWidth", "F");
                return JNIEnv.GetFloatField (Handle, id_strokeWidth);
            }

            set
            {
                if (id_strokeWidth == IntPtr.Zero)
                    id_strokeWidth = JNIEnv.GetFieldID (class_ref, "strokeWidth", "F");
                JNIEnv.SetField (Handle, id_strokeWidth, value);
            }
        }

        /// <summary>
        /// The first access stores the class handle in `java_class_handle`, and later accesses
        /// return the cached handle.
        /// </summary>
        internal static IntPtr class_ref
        {
            get {
                return JNIEnv.FindClass ("us/sollanex/me/styles/PolygonStyle", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass
        {
            get {
                return class_ref;
            }
        }

        protected override Type ThresholdType
        {
            get {
                return typeof (PolygonStyle);
            }
        }

        /// <summary>
        /// Wraps a Java reference that already exists, with ownership decided by `transfer`.
        /// </summary>
        internal PolygonStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public PolygonStyle () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If the base already attached a Java peer, the constructor stops so that no second
            // object is created.
            if (Handle != IntPtr.Zero)
                return;

            // A managed subclass gets a Java instance of its own peer type, made from the subclass
            // type instead of the cached constructor ID.
            if (GetType () != typeof (PolygonStyle)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
                return;
            }

            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
        }

        /// <summary>
        /// The other style is passed to the Java constructor that takes a `PolygonStyle`. Whatever
        /// that constructor does with the argument decides how the new style relates to `other`.
        /// </summary>
        [Register(".ctor", "(Lus/sollanex/me/styles/PolygonStyle;)V", "")]
        public unsafe PolygonStyle (PolygonStyle other) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // The argument array is built before the branch so that the subclass path and the
            // exact-type path pass the same `other` handle.
            JValue* args = stackalloc JValue [1];
            args [0] = new JValue (other);

            if (GetType () != typeof (PolygonStyle)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/styles/PolygonStyle;)V", args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/styles/PolygonStyle;)V", args);
                return;
            }

            // This constructor ID is cached separately from the no-argument one because the two
            // signatures resolve to different Java constructors.
            if (id_ctor_PolygonStyle == IntPtr.Zero)
                id_ctor_PolygonStyle = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/styles/PolygonStyle;)V");
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_PolygonStyle, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_PolygonStyle, args);
        }
    }
}
