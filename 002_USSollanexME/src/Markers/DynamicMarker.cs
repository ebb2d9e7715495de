/*
 * Wraps a Java marker object so C# code can read and write its public Java fields and call its
 * getters and image setters through JNI. Each field or method ID is looked up on first use and
 * cached in a static, so every instance shares one lookup. `class_ref` resolves the Java class the
 * same way. Object values cross as JNI local references: getters hand the returned reference to
 * the wrapper with `TransferLocalRef`, and setters create a local handle and delete it in
 * `finally` once Java holds its own copy. A constructor must have set `Handle` before any member
 * is used.
 */
using System;

using Android.Graphics;
using Android.Runtime;

using Java.Lang;

namespace US.Sollanex.ME.Markers
{
    [Register("us/sollanex/me/markers/DynamicMarker", DoNotGenerateAcw = true)]
    public sealed class DynamicMarker : Java.Lang.Object
    {
        /// <summary>
        /// Cached JNI field IDs, one per Java field, filled lazily by the first getter or setter
        /// that needs them. They stay valid for as long as the class is loaded.
        /// </summary>
        static IntPtr id_anchorPoint;
        static IntPtr id_hitTestSize;
        static IntPtr id_location;
        static IntPtr id_name;
        static IntPtr id_offset;
        static IntPtr id_rotation;
        static IntPtr id_rotationType;
        static IntPtr id_weight;

        /// <summary>
        /// Holds the global class reference that `JNIEnv.FindClass` fills on the first `class_ref`
        /// access and then reuses.
        /// </summary>
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor;
        static IntPtr id_getBitmap;
        static IntPtr id_getCachedImageName;
        static IntPtr id_getCompressTexture;
        static IntPtr id_setImage_Bitmap_Z;
        static IntPtr id_setImage_String;

        [Register("anchorPoint")]
        public PointF AnchorPoint
        {
            get
            {
                // The signature string must match the Java field's declared type exactly, or
                // `GetFieldID` fails and the property throws.
                if (id_anchorPoint == IntPtr.Zero)
                    id_anchorPoint = JNIEnv.GetFieldID (class_ref, "anchorPoint", "Landroid/graphics/PointF;");
                // `GetObjectField` returns a new local reference. `TransferLocalRef` gives that
                // reference to the returned wrapper, which is why nothing is deleted here.
                return Java.Lang.Object.GetObject<PointF>(JNIEnv.GetObjectField(Handle, id_anchorPoint), JniHandleOwnership.TransferLocalRef);
            }

            set
            {
                if (id_anchorPoint == IntPtr.Zero)
                    id_anchorPoint = JNIEnv.GetFieldID (class_ref, "anchorPoint", "Landroid/graphics/PointF;");
                // `SetField` makes the Java field hold its own reference. Deleting the local
                // handle in `finally` therefore frees only this call's reference, even when
                // `SetField` throws.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, id_anchorPoint, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [Register("hitTestSize")]
        public PointF HitTestSize
        {
            get {
                if (id_hitTestSize == IntPtr.Zero)
                    id_hitTestSize = JNIEnv.GetFieldID (class_ref, "hitTestSize", "Landroid/graphics/PointF;");
                return Java.Lang.Object.GetObject<PointF>(JNIEnv.GetObjectField(Handle, id_hitTestSize), JniHandleOwnership.TransferLocalRef);
            }

            set {
                if (id_hitTestSize == IntPtr.Zero)
                    id_hitTestSize = JNIEnv.GetFieldID (class_ref, "hitTestSize", "Landroid/graphics/PointF;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, id_hitTestSize, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Same read/write pattern as `AnchorPoint`, but the field holds a Java `Location` object
        /// rather than a `PointF`.
        /// </summary>
        [Register("location")]
        public Location Location
        {
            get {
                if (id_location == IntPtr.Zero)
                    id_location = JNIEnv.GetFieldID (class_ref, "location", "Lus/sollanex/me/Location;");
                return Java.Lang.Object.GetObject<Location>(JNIEnv.GetObjectField(Handle, id_location), JniHandleOwnership.TransferLocalRef);
            }

            set {
                if (id_location == IntPtr.Zero)
                    id_location = JNIEnv.GetFieldID (class_ref, "location", "Lus/sollanex/me/Location;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, id_location, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [Register("name")]
        public string Name
        {
            get {
                if (id_name == IntPtr.Zero)
                    id_name = JNIEnv.GetFieldID (class_ref, "name", "Ljava/lang/String;");
                // The Java string is copied into a managed string, and the local reference it came
                // in is released by the same call.
                return JNIEnv.GetString(JNIEnv.GetObjectField(Handle, id_name), JniHandleOwnership.TransferLocalRef);
            }

            set {
                if (id_name == IntPtr.Zero)
                    id_name = JNIEnv.GetFieldID (class_ref, "name", "Ljava/lang/String;");
                // `NewString` builds a Java string from the managed value, so the setter must
                // delete that local reference itself afterwards.
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    JNIEnv.SetField (Handle, id_name, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [Register("offset")]
        public PointF Offset
        {
            get {
                if (id_offset == IntPtr.Zero)
                    id_offset = JNIEnv.GetFieldID (class_ref, "offset", "Landroid/graphics/PointF;");
                return Java.Lang.Object.GetObject<PointF>(JNIEnv.GetObjectField(Handle, id_offset), JniHandleOwnership.TransferLocalRef);
            }

            set {
                if (id_offset == IntPtr.Zero)
                    id_offset = JNIEnv.GetFieldID (class_ref, "offset", "Landroid/graphics/PointF;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, id_offset, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [Register("rotation")]
        public float Rotation
        {
            get {
                if (id_rotation == IntPtr.Zero)
                    id_rotation = JNIEnv.GetFieldID (class_ref, "rotation", "F");
                // Primitive float fields are read by value, so no reference is created and nothing
                // needs releasing.
                return JNIEnv.GetFloatField(Handle, id_rotation);
            }

            set {
                if (id_rotation == IntPtr.Zero)
                    id_rotation = JNIEnv.GetFieldID (class_ref, "rotation", "F");
                JNIEnv.SetField (Handle, id_rotation, value);
            }
        }

        [Register("rotationType")]
        public MarkerRotationType RotationType
        {
            get {
                if (id_rotationType == IntPtr.Zero)
                    id_rotationType = JNIEnv.GetFieldID (class_ref, "rotationType", "Lus/sollanex/me/markers/MarkerRotationType;");
                // `MarkerRotationType` is read as a Java object wrapper, not as a C# enum, so it
                // follows the object-field pattern.
                return Java.Lang.Object.GetObject<MarkerRotationType>(JNIEnv.GetObjectField(Handle, id_rotationType), JniHandleOwnership.TransferLocalRef);
            }

            set {
                if (id_rotationType == IntPtr.Zero)
                    id_rotationType = JNIEnv.GetFieldID (class_ref, "rotationType", "Lus/sollanex/me/markers/MarkerRotationType;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, id_rotationType, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [Register("weight")]
        public float Weight
        {
            get {
                if (id_weight == IntPtr.Zero)
                    id_weight = JNIEnv.GetFieldID (class_ref, "weight", "F");
                return JNIEnv.GetFloatField (Handle, id_weight);
            }

            set {
                if (id_weight == IntPtr.Zero)
                    id_weight = JNIEnv.GetFieldID (class_ref, "weight", "F");
                JNIEnv.SetField (Handle, id_weight, value);
            }
        }

        /// <summary>
        /// Each access goes through `FindClass`, which fills `java_class_handle` on first use and
        /// then returns the cached handle.
        /// </summary>
        internal static IntPtr class_ref
        {
            get {
                return JNIEnv.FindClass ("us/sollanex/me/markers/DynamicMarker", ref java_class_handle);
            }
        }

        /// <summary>
        /// Reports the Java class and managed type this wrapper binds, which the `Java.Lang.Object`
        /// base compares against at run time.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get {
                return class_ref;
            }
        }

        protected override Type ThresholdType
        {
            get {
                return typeof (DynamicMarker);
            }
        }

        /// <summary>
        /// Wraps a Java reference that already exists. `transfer` decides whether this wrapper
        /// takes ownership of that reference.
        /// </summary>
        internal DynamicMarker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// The base is given a zero handle, so the body below must create the Java object itself.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public DynamicMarker () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle already set means the Java peer exists, so no second Java object is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            // A managed subclass is created by its own type, so the Java object made is the
            // subclass's peer rather than a plain marker.
            if (GetType () != typeof (DynamicMarker)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
                return;
            }

            // For the exact type, the Java no-argument constructor is called through its cached
            // method ID in two steps, allocation then initialisation.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
        }

        /// <summary>
        /// Unlike the field-backed properties above, these read-only properties call Java getter
        /// methods, so the value comes from whatever logic that method runs.
        /// </summary>
        public Bitmap Bitmap
        {
            [Register("getBitmap", "()Landroid/graphics/Bitmap;", "GetGetBitmapHandler")]
            get {
                if (id_getBitmap == IntPtr.Zero)
                    id_getBitmap = JNIEnv.GetMethodID (class_ref, "getBitmap", "()Landroid/graphics/Bitmap;");
                return Java.Lang.Object.GetObject<Bitmap>(JNIEnv.CallObjectMethod(Handle, id_getBitmap), JniHandleOwnership.TransferLocalRef);
            }
        }

        public string CachedImageName
        {
            [Register("getCachedImageName", "()Ljava/lang/String;", "GetGetCachedImageNameHandler")]
            get {
                if (id_getCachedImageName == IntPtr.Zero)
                    id_getCachedImageName = JNIEnv.GetMethodID (class_ref, "getCachedImageName", "()Ljava/lang/String;");
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getCachedImageName), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// A primitive boolean is returned by value, so there is no reference to release.
        /// </summary>
        public bool CompressTexture
        {
            [Register("getCompressTexture", "()Z", "GetGetCompressTextureHandler")]
            get {
                if (id_getCompressTexture == IntPtr.Zero)
                    id_getCompressTexture = JNIEnv.GetMethodID (class_ref, "getCompressTexture", "()Z");
                return JNIEnv.CallBooleanMethod (Handle, id_getCompressTexture);
            }
        }

        /// <summary>
        /// `args` lives on the stack for this call only. `JValue(bitmap)` passes the existing
        /// bitmap handle, so no new local reference is made and none is deleted.
        /// </summary>
        [Register("setImage", "(Landroid/graphics/Bitmap;Z)V", "")]
        public unsafe void SetImage (Bitmap bitmap, bool compressTexture)
        {
            if (id_setImage_Bitmap_Z == IntPtr.Zero)
                id_setImage_Bitmap_Z = JNIEnv.GetMethodID (class_ref, "setImage", "(Landroid/graphics/Bitmap;Z)V");
            JValue* args = stackalloc JValue [2];
            args [0] = new JValue (bitmap);
            args [1] = new JValue (compressTexture);
            JNIEnv.CallVoidMethod (Handle, id_setImage_Bitmap_Z, args);
        }

        /// <summary>
        /// The managed name is turned into a Java string that lives only for this call. The
        /// `finally` block deletes it even if the Java method throws.
        /// </summary>
        [Register("setImage", "(Ljava/lang/String;)V", "")]
        public unsafe void SetImage (string imageName)
        {
            if (id_setImage_String == IntPtr.Zero)
                id_setImage_String = JNIEnv.GetMethodID (class_ref, "setImage", "(Ljava/lang/String;)V");
            IntPtr native_imageName = JNIEnv.NewString (imageName);
            try {
                JValue* args = stackalloc JValue [1];
                args [0] = new JValue (native_imageName);
                JNIEnv.CallVoidMethod (Handle, id_setImage_String, args);
            } finally {
                JNIEnv.DeleteLocalRef (native_imageName);
            }
        }
    }
}
