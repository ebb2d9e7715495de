/*
 * Wraps a Java object with three double fields and four constructors so C# code can use it through
 * JNI. All members depend on class_ref, which looks up the Java class once and keeps it in
 * java_class_handle. Each property getter or setter first makes sure its field ID is cached in a
 * static, then reads or writes that field on the Java object behind Handle. Each constructor
 * builds a new Java object and attaches it to this wrapper. A managed subclass is created from its
 * own type and signature string. A plain Location3D is created through a cached constructor method
 * ID.
 */
using System;

namespace US.Sollanex.ME {
    
    
    /// <summary>
    /// Managed view of the Java class us/sollanex/me/Location3D. Every read and write goes through
    /// JNI to the Java object behind Handle, so no coordinate is held on the managed side.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("us/sollanex/me/Location3D", DoNotGenerateAcw=true)]
    public sealed class Location3D : global::Java.Lang.Object {
        
        /// <summary>
        /// Each field ID is zero until the first get or set of its property resolves it. Getter and
        /// setter share it, so whichever runs first does the lookup. All three IDs belong to the
        /// class, not to one instance.
        /// </summary>
        private static IntPtr altitude_jfieldId;
        
        private static IntPtr latitude_jfieldId;
        
        private static IntPtr longitude_jfieldId;
        
        /// <summary>
        /// FindClass fills this through its ref argument, so later class_ref reads reuse the stored
        /// class reference. The new modifier hides the member of the same name on the base type.
        /// </summary>
        internal static new IntPtr java_class_handle;
        
        /// <summary>
        /// Every field and constructor lookup below passes this as the class, so the class must be
        /// found before any ID can be resolved.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return global::Android.Runtime.JNIEnv.FindClass("us/sollanex/me/Location3D", ref java_class_handle);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification="Conflict with Mono.Android.dll's Java.Lang.Object.ThresholdClass, which is the same value")]
        protected override IntPtr ThresholdClass {
            get {
                return class_ref;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification="Conflict with Mono.Android.dll's Java.Lang.Object.ThresholdType, which is the same value")]
        protected override global::System.Type ThresholdType {
            get {
                return typeof(Location3D);
            }
        }
        
        [global::Android.Runtime.RegisterAttribute("altitude")]
        public double Altitude {
            get {
                // "D" is the JNI type signature for double. The lookup asks for a double field
                // named altitude on the class from class_ref.
                if ((Location3D.altitude_jfieldId == IntPtr.Zero)) {
                    Location3D.altitude_jfieldId = global::Android.Runtime.JNIEnv.GetFieldID(Location3D.class_ref, "altitude", "D");
                }
                // Reads the current value straight from the Java object, so nothing is cached and
                // two reads can differ if Java code changes the field in between.
                return global::Android.Runtime.JNIEnv.GetDoubleField(base.Handle, Location3D.altitude_jfieldId);
            }
            set {
                if ((Location3D.altitude_jfieldId == IntPtr.Zero)) {
                    Location3D.altitude_jfieldId = global::Android.Runtime.JNIEnv.GetFieldID(Location3D.class_ref, "altitude", "D");
                }
                // Writes the double into the Java field as given. The setter does no range check,
                // so any double value, NaN included, is stored.
                global::Android.Runtime.JNIEnv.SetField(base.Handle, Location3D.altitude_jfieldId, value);
            }
        }
        
        [global::Android.Runtime.RegisterAttribute("latitude")]
        public double Latitude {
            get {
                // Latitude caches its ID in the same lazy way as Altitude, with its own static
                // slot.
                if ((Location3D.latitude_jfieldId == IntPtr.Zero)) {
                    Location3D.latitude_jfieldId = global::Android.Runtime.JNIEnv.GetFieldID(Location3D.class_ref, "latitude", "D");
                }
                return global::Android.Runtime.JNIEnv.GetDoubleField(base.Handle, Location3D.latitude_jfieldId);
            }
            set {
                if ((Location3D.latitude_jfieldId == IntPtr.Zero)) {
                    Location3D.latitude_jfieldId = global::Android.Runtime.JNIEnv.GetFieldID(Location3D.class_ref, "latitude", "D");
                }
                global::Android.Runtime.JNIEnv.SetField(base.Handle, Location3D.latitude_jfieldId, value);
            }
        }
        
        [global::Android.Runtime.RegisterAttribute("longitude")]
        public double Longitude {
            get {
                // Longitude follows the same lazy lookup. Its getter and setter share
                // longitude_jfieldId.
                if ((Location3D.longitude_jfieldId == IntPtr.Zero)) {
                    Location3D.longitude_jfieldId = global::Android.Runtime.JNIEnv.GetFieldID(Location3D.class_ref, "longitude", "D");
                }
                return global::Android.Runtime.JNIEnv.GetDoubleField(base.Handle, Location3D.longitude_jfieldId);
            }
            set {
                if ((Location3D.longitude_jfieldId == IntPtr.Zero)) {
                    Location3D.longitude_jfieldId = global::Android.Runtime.JNIEnv.GetFieldID(Location3D.class_ref, "longitude", "D");
                }
                global::Android.Runtime.JNIEnv.SetField(base.Handle, Location3D.longitude_jfieldId, value);
            }
        }
        
        /// <summary>
        /// Wraps a Java reference that already exists instead of creating a Java object. The
        /// transfer value tells the base whether this wrapper takes over ownership of that
        /// reference.
        /// </summary>
        internal Location3D(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : 
                base(javaReference, transfer) {
        }
        
        private static IntPtr id_ctor_Lus_sollanex_me_Location3D_;
        
        [global::Android.Runtime.RegisterAttribute(".ctor", "(Lus/sollanex/me/Location3D;)V", "")]
        public unsafe Location3D(US.Sollanex.ME.Location3D p0) : 
                base(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer) {
            // The base constructor is given IntPtr.Zero, so a non-zero Handle here means a Java
            // peer already exists. Returning keeps the constructor from creating a second Java
            // object.
            if ((this.Handle != IntPtr.Zero)) {
                return;
            }
            // One JNI argument slot holds the reference to p0, which is passed to the Java
            // copy-style constructor.
            global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
            __args[0] = new global::Android.Runtime.JValue(p0);
            // When the runtime type is a subclass, creation uses that type and the signature
            // string, so the subclass's Java counterpart is built instead of a bare Location3D.
            if ((base.GetType() != typeof(Location3D))) {
                // TransferLocalRef gives the wrapper the local reference from StartCreateInstance.
                // Handle is set before FinishCreateInstance runs the Java constructor with __args.
                this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(base.GetType(), "(Lus/sollanex/me/Location3D;)V", __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, "(Lus/sollanex/me/Location3D;)V", __args);
                return;
            }
            // The constructor method ID is looked up once per signature and reused for every later
            // plain Location3D built this way.
            if ((Location3D.id_ctor_Lus_sollanex_me_Location3D_ == IntPtr.Zero)) {
                Location3D.id_ctor_Lus_sollanex_me_Location3D_ = global::Android.Runtime.JNIEnv.GetMethodID(Location3D.class_ref, "<init>", "(Lus/sollanex/me/Location3D;)V");
            }
            this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(Location3D.class_ref, Location3D.id_ctor_Lus_sollanex_me_Location3D_, __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, Location3D.class_ref, Location3D.id_ctor_Lus_sollanex_me_Location3D_, __args);
        }
        
        private static IntPtr id_ctor_Lus_sollanex_me_Location_D;
        
        [global::Android.Runtime.RegisterAttribute(".ctor", "(Lus/sollanex/me/Location;D)V", "")]
        public unsafe Location3D(US.Sollanex.ME.Location p0, double p1) : 
                base(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer) {
            if ((this.Handle != IntPtr.Zero)) {
                return;
            }
            // Two slots: slot 0 holds the Location reference and slot 1 holds the double, matching
            // the order of "(Lus/sollanex/me/Location;D)V".
            global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[2];
            __args[0] = new global::Android.Runtime.JValue(p0);
            __args[1] = new global::Android.Runtime.JValue(p1);
            // Same subclass branch as the other constructors, with the two-argument signature
            // string.
            if ((base.GetType() != typeof(Location3D))) {
                this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(base.GetType(), "(Lus/sollanex/me/Location;D)V", __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, "(Lus/sollanex/me/Location;D)V", __args);
                return;
            }
            // This ID is cached separately from the other constructors' IDs because each JNI
            // constructor signature resolves to its own method ID.
            if ((Location3D.id_ctor_Lus_sollanex_me_Location_D == IntPtr.Zero)) {
                Location3D.id_ctor_Lus_sollanex_me_Location_D = global::Android.Runtime.JNIEnv.GetMethodID(Location3D.class_ref, "<init>", "(Lus/sollanex/me/Location;D)V");
            }
            this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(Location3D.class_ref, Location3D.id_ctor_Lus_sollanex_me_Location_D, __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, Location3D.class_ref, Location3D.id_ctor_Lus_sollanex_me_Location_D, __args);
        }
        
        private static IntPtr id_ctor_DDD;
        
        [global::Android.Runtime.RegisterAttribute(".ctor", "(DDD)V", "")]
        public unsafe Location3D(double p0, double p1, double p2) : 
                base(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer) {
            if ((this.Handle != IntPtr.Zero)) {
                return;
            }
            // The three doubles are passed in the order p0, p1, p2, and the Java constructor
            // "(DDD)V" decides what each one means.
            global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[3];
            __args[0] = new global::Android.Runtime.JValue(p0);
            __args[1] = new global::Android.Runtime.JValue(p1);
            __args[2] = new global::Android.Runtime.JValue(p2);
            // A subclass creates its own Java type and passes the same three values in the same
            // order.
            if ((base.GetType() != typeof(Location3D))) {
                this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(base.GetType(), "(DDD)V", __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, "(DDD)V", __args);
                return;
            }
            if ((Location3D.id_ctor_DDD == IntPtr.Zero)) {
                Location3D.id_ctor_DDD = global::Android.Runtime.JNIEnv.GetMethodID(Location3D.class_ref, "<init>", "(DDD)V");
            }
            this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(Location3D.class_ref, Location3D.id_ctor_DDD, __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, Location3D.class_ref, Location3D.id_ctor_DDD, __args);
        }
        
        private static IntPtr id_ctor;
        
        [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
        public Location3D() : 
                base(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer) {
            if ((this.Handle != IntPtr.Zero)) {
                return;
            }
            // Even with no arguments, a subclass still goes through the type-based path so its own
            // Java class is instantiated.
            if ((base.GetType() != typeof(Location3D))) {
                this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(base.GetType(), "()V"), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, "()V");
                return;
            }
            // The "()V" ID is cached in id_ctor. The last two lines then create the object and run
            // the Java no-argument constructor.
            if ((Location3D.id_ctor == IntPtr.Zero)) {
                Location3D.id_ctor = global::Android.Runtime.JNIEnv.GetMethodID(Location3D.class_ref, "<init>", "()V");
            }
            this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(Location3D.class_ref, Location3D.id_ctor), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, Location3D.class_ref, Location3D.id_ctor);
        }
    }
}
