/*
 * Wraps the Java Util class through JNI. The public constructor creates a new Java instance, and
 * the protected one adopts an existing Java reference under the given ownership rule. The class
 * handle and the constructor ID are looked up on first need and kept in static fields for later
 * calls.
 */
using System;
using Android.Runtime;

namespace FloatingSearchViews.Utils {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelberen.floatingsearchview.util']/class[@name='Util']"
	[global::Android.Runtime.Register ("com/pelberen/floatingsearchview/util/Util", DoNotGenerateAcw=true)]
	public class Util : global::Java.Lang.Object {
	

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public Util () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that already exists means the Java peer is there, so no second instance is
			// made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass is created by its own type, so its Java peer matches that
				// subclass rather than plain Util.
				if (GetType () != typeof (Util)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V", new global::Android.Runtime.JValue[0]),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// The constructor ID is resolved once and then reused.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor), 
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}
		

		protected Util (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// java_class_handle is passed by reference to hold the looked-up class handle.
				return JNIEnv.FindClass ("com/pelberen/floatingsearchview/util/Util", ref java_class_handle);
			}
		}

		static IntPtr id_ctor;
		static IntPtr id_closeSoftKeyboard_Landroid_app_Activity_;
		static IntPtr id_dpToPx_I;
		static IntPtr id_getScreenHeight_Landroid_app_Activity_;
		static IntPtr id_getScreenWidth_Landroid_app_Activity_;
		static IntPtr id_pxToDp_I;
		static IntPtr id_pxToSp_I;
		static IntPtr id_showSoftKeyboard_Landroid_content_Context_Landroid_widget_EditText_;
		static IntPtr id_spToPx_I;
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Util); }
		}

	}
}
