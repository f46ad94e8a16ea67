/*
 * Binds a Java gesture-listener class to an abstract managed base, so that C# subclasses can
 * handle GestureDetector callbacks by overriding only some of its virtual methods. Calls flow both
 * ways. Java enters managed code through the connector methods named in each Register attribute:
 * each hands back a cached delegate that wraps a static n_ method, which then calls the virtual
 * method. Each virtual method calls the Java implementation back through JNI. All state is static
 * and filled lazily: the class handle, one method ID per Java method, and one delegate per
 * callback.
 */
using System;
using Java.Interop;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Content;

namespace FloatingSearchViews.Utils.Adapters
{
	//
	// Summary:
	//     Simple Adapter class for the Android.Views.GestureDetector.IOnGestureListener
	//     interface.
	[global::Android.Runtime.Register("com/arlib/floatingsearchview/util/adapter/GestureDetectorListenerAdapter", DoNotGenerateAcw = true)]
	public abstract partial class GestureDetectorListenerAdapter : global::Java.Lang.Object, global::Android.Views.GestureDetector.IOnGestureListener, global::Android.Runtime.IJavaObject, global::System.IDisposable
	{
		/// <summary>
		/// Base for gesture listeners that override only the callbacks they need. Java calls reach
		/// those overrides through the static n_ methods below. This field caches the Java class
		/// reference that class_ref looks up.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Cached JNI ID of the Java no-argument constructor. IntPtr.Zero means it has not been
		/// looked up yet, and only construction of this exact type reads it.
		/// </summary>
		private static IntPtr id_ctor;
		/// <summary>
		/// Each cb_ field holds the delegate for one Java callback, filled on first request by its
		/// Get…Handler method. Each id_ field holds the JNI method ID of one Java method, filled on
		/// first use by the matching virtual method. Null or IntPtr.Zero means the value has not
		/// been resolved yet.
		/// </summary>
		private static Delegate cb_onDown_Landroid_view_MotionEvent_;
		private static IntPtr id_onDown_Landroid_view_MotionEvent_;
		private static Delegate cb_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
		private static IntPtr id_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
		private static Delegate cb_onLongPress_Landroid_view_MotionEvent_;
		private static IntPtr id_onLongPress_Landroid_view_MotionEvent_;
		private static Delegate cb_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
		private static IntPtr id_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
		private static Delegate cb_onShowPress_Landroid_view_MotionEvent_;
		private static IntPtr id_onShowPress_Landroid_view_MotionEvent_;
		private static Delegate cb_onSingleTapUp_Landroid_view_MotionEvent_;
		private static IntPtr id_onSingleTapUp_Landroid_view_MotionEvent_;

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
		protected GestureDetectorListenerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}
		/// <summary>
		/// This maps the constructor to the Java constructor with signature ()V, meaning no
		/// arguments and a void return.
		/// </summary>
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public GestureDetectorListenerAdapter()
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java peer was bound before this body ran, so
			// no second instance is created.
			if (base.Handle != IntPtr.Zero)
			{
				return;
			}
			try
			{
				// A derived managed type must get a Java peer built from its own type so that Java
				// calls land in its overrides. The cached constructor ID fits only this exact
				// class.
				if (base.GetType() != typeof(GestureDetectorListenerAdapter))
				{
					// TransferLocalRef hands the new local reference to this object, which keeps
					// its own reference and releases the local one.
					base.SetHandle(JNIEnv.StartCreateInstance(base.GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
					// StartCreateInstance allocates the Java object and FinishCreateInstance then
					// runs its ()V constructor. Because the handle is set between the two calls,
					// the managed peer is already bound when the Java constructor body runs.
					JNIEnv.FinishCreateInstance(base.Handle, "()V");
					return;
				}
				// The method ID is looked up once and reused by every later construction.
				if (id_ctor == IntPtr.Zero)
				{
					// "<init>" is the JNI name for a constructor. The lookup goes against
					// class_ref, so this ID is valid only for the base Java class.
					id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
				}
				// This is the same start-and-finish pair as above, but it uses the cached
				// constructor ID instead of deriving the class from the managed type.
				base.SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance(base.Handle, class_ref, id_ctor);
			}
			finally
			{
			}
		}
		/// <summary>
		/// Every method-ID lookup in this class and ThresholdClass resolve the class through this
		/// property, so they all share the one cached handle.
		/// </summary>
		internal static IntPtr class_ref
		{
			get
			{
				// FindClass fills java_class_handle on first use and returns the cached reference
				// after that.
				return JNIEnv.FindClass ("com/arlib/floatingsearchview/util/adapter/GestureDetectorListenerAdapter", ref GestureDetectorListenerAdapter.java_class_handle);
			}
		}
		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// level of the hierarchy binds.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get
			{
				return GestureDetectorListenerAdapter.class_ref;
			}
		}
		/// <summary>
		/// Every virtual method compares GetType() with this type to choose between a virtual and a
		/// nonvirtual Java call.
		/// </summary>
		protected override global::System.Type ThresholdType
		{
			get
			{
				return typeof(GestureDetectorListenerAdapter);
			}
		}

		/// <summary>
		/// The runtime finds this method by the name given as the third argument of OnDown's
		/// Register attribute, and calls it when it registers the Java native method for onDown.
		/// </summary>
		private static Delegate GetOnDown_Landroid_view_MotionEvent_Handler()
		{
			// The delegate is made once and held in a static field, so it stays reachable for as
			// long as Java may call through it.
			if (GestureDetectorListenerAdapter.cb_onDown_Landroid_view_MotionEvent_ == null)
			{
				// CreateDelegate wraps the method so that a managed exception is handled before
				// control returns to Java.
				GestureDetectorListenerAdapter.cb_onDown_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)GestureDetectorListenerAdapter.n_OnDown_Landroid_view_MotionEvent_);
			}
			return GestureDetectorListenerAdapter.cb_onDown_Landroid_view_MotionEvent_;
		}

		private static bool n_OnDown_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_eValue)
		{
			// DoNotTransfer is used because both references belong to the calling JNI frame. The
			// managed peer behind native__this is the object whose override runs.
			GestureDetectorListenerAdapter @object = Java.Lang.Object.GetObject<GestureDetectorListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MotionEvent object2 = Java.Lang.Object.GetObject<MotionEvent>(native_eValue, JniHandleOwnership.DoNotTransfer);
			// The returned bool goes back to Java as the result of onDown.
			bool result = @object.OnDown(object2);
			return result;
		}

		/// <summary>
		/// The Func type must list the same parameters in the same order as the native method: JNI
		/// env, this, two events and two floats, returning bool. Java passes its arguments in that
		/// layout.
		/// </summary>
		private static Delegate GetOnFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FFHandler()
		{
			if (GestureDetectorListenerAdapter.cb_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF == null)
			{
				GestureDetectorListenerAdapter.cb_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, float, float, bool>)GestureDetectorListenerAdapter.n_OnFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF);
			}
			return GestureDetectorListenerAdapter.cb_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
		}

		/// <summary>
		/// e1 is the event that started the gesture and e2 is the current one. velocityX and
		/// velocityY pass through unchanged.
		/// </summary>
		private static bool n_OnFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF(IntPtr jnienv, IntPtr native__this, IntPtr native_e1, IntPtr native_e2, float velocityX, float velocityY)
		{
			GestureDetectorListenerAdapter @object = Java.Lang.Object.GetObject<GestureDetectorListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MotionEvent object2 = Java.Lang.Object.GetObject<MotionEvent>(native_e1, JniHandleOwnership.DoNotTransfer);
			MotionEvent object3 = Java.Lang.Object.GetObject<MotionEvent>(native_e2, JniHandleOwnership.DoNotTransfer);
			// This is a virtual call. It runs the subclass override if there is one, and otherwise
			// the base OnFling below, which forwards to the Java implementation.
			bool result = @object.OnFling(object2, object3, velocityX, velocityY);
			return result;
		}

		/// <summary>
		/// Action is used here because onLongPress returns void, so nothing goes back to Java.
		/// </summary>
		private static Delegate GetOnLongPress_Landroid_view_MotionEvent_Handler()
		{
			if (GestureDetectorListenerAdapter.cb_onLongPress_Landroid_view_MotionEvent_ == null)
			{
				GestureDetectorListenerAdapter.cb_onLongPress_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnLongPress_Landroid_view_MotionEvent_);
			}
			return GestureDetectorListenerAdapter.cb_onLongPress_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// The lookups mirror n_OnDown. There is no result, so the call ends once the override
		/// returns.
		/// </summary>
		private static void n_OnLongPress_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_eValue)
		{
			GestureDetectorListenerAdapter @object = Java.Lang.Object.GetObject<GestureDetectorListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MotionEvent object2 = Java.Lang.Object.GetObject<MotionEvent>(native_eValue, JniHandleOwnership.DoNotTransfer);
			// Whatever the override does with the event happens synchronously, before control
			// returns to the Java caller.
			@object.OnLongPress(object2);
		}

		private static Delegate GetOnScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FFHandler()
		{
			if (GestureDetectorListenerAdapter.cb_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF == null)
			{
				// This has the same delegate shape as the fling handler, because both Java methods
				// share the signature (MotionEvent, MotionEvent, float, float) returning boolean.
				GestureDetectorListenerAdapter.cb_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, float, float, bool>)GestureDetectorListenerAdapter.n_OnScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF);
			}
			return GestureDetectorListenerAdapter.cb_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
		}

		/// <summary>
		/// Here the two floats are scroll distances, not velocities, even though the signature
		/// matches n_OnFling.
		/// </summary>
		private static bool n_OnScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF(IntPtr jnienv, IntPtr native__this, IntPtr native_e1, IntPtr native_e2, float distanceX, float distanceY)
		{
			GestureDetectorListenerAdapter @object = Java.Lang.Object.GetObject<GestureDetectorListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MotionEvent object2 = Java.Lang.Object.GetObject<MotionEvent>(native_e1, JniHandleOwnership.DoNotTransfer);
			MotionEvent object3 = Java.Lang.Object.GetObject<MotionEvent>(native_e2, JniHandleOwnership.DoNotTransfer);
			// distanceX and distanceY reach the override unchanged and in the order Java sent
			// them.
			bool result = @object.OnScroll(object2, object3, distanceX, distanceY);
			return result;
		}

		private static Delegate GetOnShowPress_Landroid_view_MotionEvent_Handler()
		{
			if (GestureDetectorListenerAdapter.cb_onShowPress_Landroid_view_MotionEvent_ == null)
			{
				// Action is used here because onShowPress returns void.
				GestureDetectorListenerAdapter.cb_onShowPress_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)GestureDetectorListenerAdapter.n_OnShowPress_Landroid_view_MotionEvent_);
			}
			return GestureDetectorListenerAdapter.cb_onShowPress_Landroid_view_MotionEvent_;
		}

		private static void n_OnShowPress_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_eValue)
		{
			GestureDetectorListenerAdapter @object = Java.Lang.Object.GetObject<GestureDetectorListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MotionEvent object2 = Java.Lang.Object.GetObject<MotionEvent>(native_eValue, JniHandleOwnership.DoNotTransfer);
			// There is no result to return, so Java gets control back as soon as the override
			// finishes.
			@object.OnShowPress(object2);
		}

		private static Delegate GetOnSingleTapUp_Landroid_view_MotionEvent_Handler()
		{
			if (GestureDetectorListenerAdapter.cb_onSingleTapUp_Landroid_view_MotionEvent_ == null)
			{
				// This is a Func returning bool because onSingleTapUp reports a boolean result to
				// Java.
				GestureDetectorListenerAdapter.cb_onSingleTapUp_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)GestureDetectorListenerAdapter.n_OnSingleTapUp_Landroid_view_MotionEvent_);
			}
			return GestureDetectorListenerAdapter.cb_onSingleTapUp_Landroid_view_MotionEvent_;
		}

		private static bool n_OnSingleTapUp_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_eValue)
		{
			GestureDetectorListenerAdapter @object = Java.Lang.Object.GetObject<GestureDetectorListenerAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MotionEvent object2 = Java.Lang.Object.GetObject<MotionEvent>(native_eValue, JniHandleOwnership.DoNotTransfer);
			// The bool from the override, or from the base forwarding call, goes back to Java
			// unchanged.
			bool result = @object.OnSingleTapUp(object2);
			return result;
		}

		/// <summary>
		/// The Register attribute gives the Java method name, its JNI signature (one MotionEvent
		/// argument, Z for a boolean return) and the connector that supplies the callback delegate.
		/// </summary>
		[Register ("onDown", "(Landroid/view/MotionEvent;)Z", "GetOnDown_Landroid_view_MotionEvent_Handler")]
		public virtual bool OnDown (global::Android.Views.MotionEvent e)
		{
			// The ID is resolved against class_ref on the first call and reused after that. It is
			// used only on the virtual-call branch below.
			if (id_onDown_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onDown_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onDown", "(Landroid/view/MotionEvent;)Z");
			try {
				// JValue wraps the event's Java reference. The array order must match the argument
				// order in the JNI signature.
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (e);

				// For the exact base type a normal virtual call is made. Otherwise a nonvirtual
				// call runs the adapter Java class's own onDown, because a virtual call would
				// reach the subclass peer, come back through n_OnDown into this method, and loop
				// without end. For example, a subclass that overrides only OnSingleTapUp gets
				// onDown from Java, passes through n_OnDown into this base method, takes the
				// nonvirtual branch, and returns the Java result. That branch looks up the method
				// ID on every call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_onDown_Landroid_view_MotionEvent_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDown", "(Landroid/view/MotionEvent;)Z"), __args);
			} finally {
			}
		}

		/// <summary>
		/// FF in the signature stands for the two float velocity arguments, and Z for the boolean
		/// result.
		/// </summary>
		[Register ("onFling", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z", "GetOnFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FFHandler")]
		public virtual bool OnFling (global::Android.Views.MotionEvent e1, global::Android.Views.MotionEvent e2, float velocityX, float velocityY)
		{
			if (id_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF == IntPtr.Zero)
				id_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF = JNIEnv.GetMethodID (class_ref, "onFling", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z");
			try {
				// There are four slots, in the signature's order: e1, e2, velocityX, velocityY.
				JValue[] __args = new JValue [4];
				__args [0] = new JValue (e1);
				__args [1] = new JValue (e2);
				__args [2] = new JValue (velocityX);
				__args [3] = new JValue (velocityY);

				// The dispatch choice is the same as in OnDown: virtual for the exact type, and
				// nonvirtual on ThresholdClass for subclasses, to avoid recursing through
				// n_OnFling.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onFling", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z"), __args);
			} finally {
			}
		}

		/// <summary>
		/// V marks a void return, which is why this method uses the Void variants of the JNI call
		/// helpers.
		/// </summary>
		[Register ("onLongPress", "(Landroid/view/MotionEvent;)V", "GetOnLongPress_Landroid_view_MotionEvent_Handler")]
		public virtual void OnLongPress (global::Android.Views.MotionEvent e)
		{
			if (id_onLongPress_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onLongPress_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onLongPress", "(Landroid/view/MotionEvent;)V");
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (e);

				// A subclass that does not override OnLongPress still reaches the Java
				// implementation through the nonvirtual branch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onLongPress_Landroid_view_MotionEvent_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onLongPress", "(Landroid/view/MotionEvent;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// The signature matches onFling's exactly, so only the method name tells the two IDs
		/// apart.
		/// </summary>
		[Register ("onScroll", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z", "GetOnScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FFHandler")]
		public virtual bool OnScroll (global::Android.Views.MotionEvent e1, global::Android.Views.MotionEvent e2, float distanceX, float distanceY)
		{
			if (id_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF == IntPtr.Zero)
				id_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF = JNIEnv.GetMethodID (class_ref, "onScroll", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z");
			try {
				// Slots 2 and 3 carry the distances, not velocities, in the order distanceX then
				// distanceY.
				JValue[] __args = new JValue [4];
				__args [0] = new JValue (e1);
				__args [1] = new JValue (e2);
				__args [2] = new JValue (distanceX);
				__args [3] = new JValue (distanceY);

				// The same virtual-or-nonvirtual choice applies here. The boolean Java returns is
				// passed straight back to the caller.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScroll", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z"), __args);
			} finally {
			}
		}

		/// <summary>
		/// This is a void callback with one MotionEvent argument, like onLongPress.
		/// </summary>
		[Register ("onShowPress", "(Landroid/view/MotionEvent;)V", "GetOnShowPress_Landroid_view_MotionEvent_Handler")]
		public virtual void OnShowPress (global::Android.Views.MotionEvent e)
		{
			if (id_onShowPress_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onShowPress_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onShowPress", "(Landroid/view/MotionEvent;)V");
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (e);

				// For subclasses the ID is fetched from ThresholdClass on each call instead of
				// from the cached field.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onShowPress_Landroid_view_MotionEvent_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onShowPress", "(Landroid/view/MotionEvent;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// This is a boolean callback with one MotionEvent argument, like onDown.
		/// </summary>
		[Register ("onSingleTapUp", "(Landroid/view/MotionEvent;)Z", "GetOnSingleTapUp_Landroid_view_MotionEvent_Handler")]
		public virtual bool OnSingleTapUp (global::Android.Views.MotionEvent e)
		{
			if (id_onSingleTapUp_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onSingleTapUp_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onSingleTapUp", "(Landroid/view/MotionEvent;)Z");
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (e);

				// This is the same dispatch rule as the other virtual methods. Without the
				// nonvirtual branch, a subclass that does not override this method would call back
				// into itself through n_OnSingleTapUp.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_onSingleTapUp_Landroid_view_MotionEvent_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onSingleTapUp", "(Landroid/view/MotionEvent;)Z"), __args);
			} finally {
			}
		}
	}
}
