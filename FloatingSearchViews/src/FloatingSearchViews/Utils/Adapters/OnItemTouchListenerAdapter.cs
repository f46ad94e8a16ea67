/*
 * Binds a Java RecyclerView item-touch listener class to .NET in both directions. Managed calls to
 * OnInterceptTouchEvent, OnRequestDisallowInterceptTouchEvent or OnTouchEvent are forwarded
 * through JNI to the Java object behind Handle. Java calls on an instance with a managed peer
 * enter through the static n_ callbacks, which turn the raw handles back into managed objects and
 * call the virtual managed methods, so C# overrides run. Method IDs and callback delegates sit in
 * static fields that are filled on first use, and class_ref supplies the Java class for every
 * lookup.
 */
using System;
using Java.Interop;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;

namespace FloatingSearchViews.Utils.Adapters
{
	[global::Android.Runtime.Register("com/arlib/floatingsearchview/util/adapter/OnItemTouchListenerAdapter", DoNotGenerateAcw = true)]
	public abstract partial class OnItemTouchListenerAdapter : global::Java.Lang.Object, global::Android.Support.V7.Widget.RecyclerView.IOnItemTouchListener, global::Android.Runtime.IJavaObject, global::System.IDisposable
	{
		/// <summary>
		/// Passed by ref to JNIEnv.FindClass, which stores the class reference here on the first
		/// lookup and reuses it afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;

		private static IntPtr id_ctor;
		/// <summary>
		/// Each cb_ field holds the delegate handed to Java for one callback and is filled by its
		/// Get...Handler method; each id_ field holds the JNI method ID that the matching managed
		/// method resolves once and reuses.
		/// </summary>
		private static Delegate cb_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
		private static IntPtr id_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
		private static Delegate cb_onRequestDisallowInterceptTouchEvent_Z;
		private static IntPtr id_onRequestDisallowInterceptTouchEvent_Z;
		private static Delegate cb_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
		private static IntPtr id_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;

		//
		// Summary:
		//     A constructor usable by derived types to specify the object's handle should not
		//     be set.
		//
		// Parameters:
		//   handle:
		//     The JNI handle.
		//
		//   transfer:
		//     How to transfer the JNI handle.
		protected OnItemTouchListenerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public OnItemTouchListenerAdapter()
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java peer already exists, so making another here would
			// leave two Java objects for one managed instance.
			if (base.Handle != IntPtr.Zero)
			{
				return;
			}
			try
			{
				// A managed subclass needs an instance of its own Java class so that its overrides
				// are reached from Java, so creation goes by the runtime type rather than by
				// class_ref.
				if (base.GetType() != typeof(OnItemTouchListenerAdapter))
				{
					// StartCreateInstance allocates the Java object and FinishCreateInstance runs
					// its ()V constructor; TransferLocalRef hands the returned local reference to
					// this wrapper.
					base.SetHandle(JNIEnv.StartCreateInstance(base.GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance(base.Handle, "()V");
					return;
				}
				// The constructor method ID is resolved once and kept in id_ctor.
				if (id_ctor == IntPtr.Zero)
				{
					id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
				}
				base.SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance(base.Handle, class_ref, id_ctor);
			}
			finally
			{
			}
		}

		internal static IntPtr class_ref
		{
			get
			{
				return JNIEnv.FindClass ("com/arlib/floatingsearchview/util/adapter/OnItemTouchListenerAdapter", ref OnItemTouchListenerAdapter.java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass
		{
			get
			{
				return OnItemTouchListenerAdapter.class_ref;
			}
		}
		/// <summary>
		/// Each bound method compares GetType() with this value to choose between a virtual and a
		/// non-virtual Java call; the invoker overrides it with its own type.
		/// </summary>
		protected override global::System.Type ThresholdType
		{
			get
			{
				return typeof(OnItemTouchListenerAdapter);
			}
		}

		/// <summary>
		/// Named in the Register attribute of OnInterceptTouchEvent, so the runtime asks it for the
		/// native callback; the delegate is made on the first request and then reused.
		/// </summary>
		private static Delegate GetOnInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_Handler()
		{
			if (OnItemTouchListenerAdapter.cb_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ == null)
			{
				// JNINativeWrapper.CreateDelegate wraps the static method so that managed
				// exceptions are handled at the JNI boundary instead of unwinding into Java.
				OnItemTouchListenerAdapter.cb_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>)OnItemTouchListenerAdapter.n_OnInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_);
			}
			return OnItemTouchListenerAdapter.cb_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// jnienv and native__this identify the call and the receiving Java object; native_rv and
		/// native_eValue are the RecyclerView and MotionEvent references.
		/// </summary>
		private static bool n_OnInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_rv, IntPtr native_eValue)
		{
			// DoNotTransfer because the references belong to the Java caller; GetObject returns
			// the managed peer for the handle, or a new wrapper if none exists.
			OnItemTouchListenerAdapter @object = Java.Lang.Object.GetObject<OnItemTouchListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			RecyclerView object2 = Java.Lang.Object.GetObject<RecyclerView>(native_rv, JniHandleOwnership.DoNotTransfer);
			MotionEvent object3 = Java.Lang.Object.GetObject<MotionEvent>(native_eValue, JniHandleOwnership.DoNotTransfer);
			// The virtual call lets a C# override decide the value returned to Java.
			bool result = @object.OnInterceptTouchEvent(object2, object3);
			return result;
		}

		private static Delegate GetOnRequestDisallowInterceptTouchEvent_ZHandler()
		{
			if (OnItemTouchListenerAdapter.cb_onRequestDisallowInterceptTouchEvent_Z == null)
			{
				OnItemTouchListenerAdapter.cb_onRequestDisallowInterceptTouchEvent_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)OnItemTouchListenerAdapter.n_OnRequestDisallowInterceptTouchEvent_Z);
			}
			return OnItemTouchListenerAdapter.cb_onRequestDisallowInterceptTouchEvent_Z;
		}

		private static void n_OnRequestDisallowInterceptTouchEvent_Z(IntPtr jnienv, IntPtr native__this, bool disallowIntercept)
		{
			OnItemTouchListenerAdapter @object = Java.Lang.Object.GetObject<OnItemTouchListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			@object.OnRequestDisallowInterceptTouchEvent(disallowIntercept);
		}

		private static Delegate GetOnTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_Handler()
		{
			if (OnItemTouchListenerAdapter.cb_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ == null)
			{
				OnItemTouchListenerAdapter.cb_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)OnItemTouchListenerAdapter.n_OnTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_);
			}
			return OnItemTouchListenerAdapter.cb_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// Same marshaling as the intercept callback, with no result.
		/// </summary>
		private static void n_OnTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_rv, IntPtr native_eValue)
		{
			OnItemTouchListenerAdapter @object = Java.Lang.Object.GetObject<OnItemTouchListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			RecyclerView object2 = Java.Lang.Object.GetObject<RecyclerView>(native_rv, JniHandleOwnership.DoNotTransfer);
			MotionEvent object3 = Java.Lang.Object.GetObject<MotionEvent>(native_eValue, JniHandleOwnership.DoNotTransfer);
			@object.OnTouchEvent(object2, object3);
		}

		[Register ("onInterceptTouchEvent", "(Landroid/support/v7/widget/RecyclerView;Landroid/view/MotionEvent;)Z", "GetOnInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_Handler")]
		public virtual bool OnInterceptTouchEvent (global::Android.Support.V7.Widget.RecyclerView rv, global::Android.Views.MotionEvent e)
		{
			// Resolved against class_ref on first use; later calls skip the lookup.
			if (id_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onInterceptTouchEvent", "(Landroid/support/v7/widget/RecyclerView;Landroid/view/MotionEvent;)Z");
			try {
				// Argument order follows the Java signature: RecyclerView first, MotionEvent
				// second.
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (rv);
				__args [1] = new JValue (e);

				// A match dispatches virtually to whatever the Java object implements. Otherwise
				// the instance is a managed subclass whose Java class forwards back into managed
				// code, so the Java base method is called non-virtually to avoid looping back into
				// the override; that method ID is looked up on each such call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onInterceptTouchEvent", "(Landroid/support/v7/widget/RecyclerView;Landroid/view/MotionEvent;)Z"), __args);
			} finally {
			}
		}

		[Register ("onRequestDisallowInterceptTouchEvent", "(Z)V", "GetOnRequestDisallowInterceptTouchEvent_ZHandler")]
		public virtual void OnRequestDisallowInterceptTouchEvent (bool disallowIntercept)
		{
			if (id_onRequestDisallowInterceptTouchEvent_Z == IntPtr.Zero)
				id_onRequestDisallowInterceptTouchEvent_Z = JNIEnv.GetMethodID (class_ref, "onRequestDisallowInterceptTouchEvent", "(Z)V");
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (disallowIntercept);

				// Same virtual or non-virtual choice as in OnInterceptTouchEvent.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onRequestDisallowInterceptTouchEvent_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onRequestDisallowInterceptTouchEvent", "(Z)V"), __args);
			} finally {
			}
		}

		[Register ("onTouchEvent", "(Landroid/support/v7/widget/RecyclerView;Landroid/view/MotionEvent;)V", "GetOnTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_Handler")]
		public virtual void OnTouchEvent (global::Android.Support.V7.Widget.RecyclerView rv, global::Android.Views.MotionEvent e)
		{
			if (id_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onTouchEvent", "(Landroid/support/v7/widget/RecyclerView;Landroid/view/MotionEvent;)V");
			try {
				JValue[] __args = new JValue [2];
				__args [0] = new JValue (rv);
				__args [1] = new JValue (e);

				// Same virtual or non-virtual choice as in OnInterceptTouchEvent.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onTouchEvent", "(Landroid/support/v7/widget/RecyclerView;Landroid/view/MotionEvent;)V"), __args);
			} finally {
			}
		}
	}
}
