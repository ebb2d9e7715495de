/*
 * Binds the sealed Java class us/sollanex/me/virtualmaps/TileDownloader, a TileWorker. Managed
 * code can create one with its eight-argument constructor, or wrap one that Java hands over. The
 * constructor turns the five strings into JNI local references and packs all eight values into a
 * stack array in the order of the JNI signature. It then asks JNIEnv to allocate the object and
 * run the Java constructor, and frees the string references afterwards whatever happens. The
 * constructor's method ID and the class reference are cached in static fields on first use.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Virtualmaps
{
	/// <summary>
	/// A TileWorker that downloads tiles from URL templates into a cache folder.
	/// </summary>
	[Register ("us/sollanex/me/virtualmaps/TileDownloader", DoNotGenerateAcw = true)]
	public sealed class TileDownloader : TileWorker
	{
		static IntPtr id_ctor_Ljava_io_File_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZ;
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/virtualmaps/TileDownloader", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TileDownloader); }
		}

		internal TileDownloader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Ljava/io/File;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ZZ)V", "")]
		public unsafe TileDownloader (Java.IO.File p0, string p1, string p2, string p3, string p4, string p5, bool p6, bool p7) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object exists for this instance, so no
			// second one is built.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			try {
				// The order must match the signature: the File first, then p1 to p5 as strings,
				// then p6 and p7 as JNI booleans. The array lives on the stack, so it is valid
				// only within this call.
				JValue* __args = stackalloc JValue [8];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (native_p4);
				__args [5] = new JValue (native_p5);
				__args [6] = new JValue (p6);
				__args [7] = new JValue (p7);
				if (GetType () != typeof (TileDownloader)) {
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Ljava/io/File;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ZZ)V", __args), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/io/File;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ZZ)V", __args);
					return;
				}

				if (id_ctor_Ljava_io_File_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZ == IntPtr.Zero)
					id_ctor_Ljava_io_File_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/io/File;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ZZ)V");
				SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_io_File_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZ, __args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_io_File_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZ, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
			}
		}
	}
}
