/*
 * Binds a Java TextWatcher adapter class to .NET in both directions. Managed calls to
 * AfterTextChanged, BeforeTextChanged or OnTextChanged are forwarded through JNI to the Java
 * object behind Handle, while Java calls on an instance with a managed peer enter through the
 * static n_ callbacks, which wrap the handles and call the virtual managed methods so C# overrides
 * run. Two string overloads wrap a .NET string in a temporary Java string and delegate to the
 * ICharSequence versions. Method IDs and callback delegates are cached in static fields on first
 * use.
 */
using System;
using Java.Interop;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;

namespace FloatingSearchViews.Utils.Adapters
{
	[global::Android.Runtime.Register("com/arlib/floatingsearchview/util/adapter/TextWatcherAdapter", DoNotGenerateAcw = true)]
	public abstract partial class TextWatcherAdapter : global::Java.Lang.Object, global::Android.Text.ITextWatcher, global::Android.Text.INoCopySpan, global::Android.Runtime.IJavaObject, global::System.IDisposable
	{
		/// <summary>
		/// Filled by JNIEnv.FindClass on the first class_ref read and reused afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;

		private static IntPtr id_ctor;
		/// <summary>
		/// Each cb_ field caches the Java-facing delegate for one callback; each id_ field caches
		/// the JNI method ID used by the matching managed method.
		/// </summary>
		private static Delegate cb_afterTextChanged_Landroid_text_Editable_;
		private static IntPtr id_afterTextChanged_Landroid_text_Editable_;
		private static Delegate cb_beforeTextChanged_Ljava_lang_CharSequence_III;
		private static IntPtr id_beforeTextChanged_Ljava_lang_CharSequence_III;
		private static Delegate cb_onTextChanged_Ljava_lang_CharSequence_III;
		private static IntPtr id_onTextChanged_Ljava_lang_CharSequence_III;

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
		protected TextWatcherAdapter(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}
		//
		// Summary:
		//     Constructs a new TextWatcherAdapter.
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public TextWatcherAdapter()
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A set handle means the Java peer already exists, so no second Java object is
			// created.
			if (base.Handle != IntPtr.Zero)
			{
				return;
			}
			try
			{
				// A managed subclass needs an instance of its own Java class so that Java reaches
				// its overrides, so creation goes by the runtime type.
				if (base.GetType() != typeof(TextWatcherAdapter))
				{
					// TransferLocalRef hands the new local reference to this wrapper;
					// FinishCreateInstance then runs the ()V constructor.
					base.SetHandle(JNIEnv.StartCreateInstance(base.GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance(base.Handle, "()V");
					return;
				}
				// Constructor method ID resolved once and kept in id_ctor.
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
				// JNIEnv.FindClass stores the reference in java_class_handle on first lookup, so
				// each method-ID lookup here shares one class reference.
				return JNIEnv.FindClass ("com/arlib/floatingsearchview/util/adapter/TextWatcherAdapter", ref TextWatcherAdapter.java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass
		{
			get
			{
				return TextWatcherAdapter.class_ref;
			}
		}
		protected override global::System.Type ThresholdType
		{
			get
			{
				// Compared with GetType() in each bound method to choose a virtual or non-virtual
				// Java call.
				return typeof(TextWatcherAdapter);
			}
		}
		/// <summary>
		/// Named in the Register attribute of AfterTextChanged; the runtime asks it for the native
		/// callback, and the delegate is made once and reused.
		/// </summary>
		private static Delegate GetAfterTextChanged_Landroid_text_Editable_Handler()
		{
			if (TextWatcherAdapter.cb_afterTextChanged_Landroid_text_Editable_ == null)
			{
				TextWatcherAdapter.cb_afterTextChanged_Landroid_text_Editable_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)TextWatcherAdapter.n_AfterTextChanged_Landroid_text_Editable_);
			}
			return TextWatcherAdapter.cb_afterTextChanged_Landroid_text_Editable_;
		}

		/// <summary>
		/// Entry from Java: native__this is the receiver and native_sValue the Editable, both owned
		/// by the caller, hence DoNotTransfer.
		/// </summary>
		private static void n_AfterTextChanged_Landroid_text_Editable_(IntPtr jnienv, IntPtr native__this, IntPtr native_sValue)
		{
			TextWatcherAdapter @object = Java.Lang.Object.GetObject<TextWatcherAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Editable is wrapped as the IEditable interface, so the override receives a live
			// view of the Java text.
			IEditable object2 = Java.Lang.Object.GetObject<IEditable>(native_sValue, JniHandleOwnership.DoNotTransfer);
			@object.AfterTextChanged(object2);
		}
		private static Delegate GetBeforeTextChanged_Ljava_lang_CharSequence_IIIHandler()
		{
			if (TextWatcherAdapter.cb_beforeTextChanged_Ljava_lang_CharSequence_III == null)
			{
				TextWatcherAdapter.cb_beforeTextChanged_Ljava_lang_CharSequence_III = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int, int, int>)TextWatcherAdapter.n_BeforeTextChanged_Ljava_lang_CharSequence_III);
			}
			return TextWatcherAdapter.cb_beforeTextChanged_Ljava_lang_CharSequence_III;
		}

		/// <summary>
		/// Ints arrive as managed values; only the receiver and the CharSequence need wrapping.
		/// </summary>
		private static void n_BeforeTextChanged_Ljava_lang_CharSequence_III(IntPtr jnienv, IntPtr native__this, IntPtr native_sValue, int start, int count, int after)
		{
			TextWatcherAdapter @object = Java.Lang.Object.GetObject<TextWatcherAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.ICharSequence object2 = Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence>(native_sValue, JniHandleOwnership.DoNotTransfer);
			@object.BeforeTextChanged(object2, start, count, after);
		}

		//
		// Summary:
		//     This method is called to notify you that, within s, the count characters beginning
		//     at start are about to be replaced by new text with length after.
		//
		// Parameters:
		//   s:
		//     s
		//
		//   start:
		//     start
		//
		//   count:
		//     count
		//
		//   after:
		//     after
		//
		// Java declaration:
		//     void beforeTextChanged(java.lang.CharSequence s, int start, int count, int
		//     after)
		public void BeforeTextChanged(string sValue, int start, int count, int after)
		{
			// For example, BeforeTextChanged("ab", 0, 1, 2) creates a Java string holding "ab" and
			// passes 0, 1 and 2 unchanged; a null sValue goes through as null.
			global::Java.Lang.String javased = ((sValue == null) ? ((global::Java.Lang.String)null) : new global::Java.Lang.String(sValue));
			// Resolves to the virtual ICharSequence overload, so a subclass override still runs.
			BeforeTextChanged(javased, start, count, after);
			// The Java string exists only for this call, so its reference is released straight
			// after.
			if (javased != null)
			{
				javased.Dispose();
			}
		}
		private static Delegate GetOnTextChanged_Ljava_lang_CharSequence_IIIHandler()
		{
			if (TextWatcherAdapter.cb_onTextChanged_Ljava_lang_CharSequence_III == null)
			{
				TextWatcherAdapter.cb_onTextChanged_Ljava_lang_CharSequence_III = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int, int, int>)TextWatcherAdapter.n_OnTextChanged_Ljava_lang_CharSequence_III);
			}
			return TextWatcherAdapter.cb_onTextChanged_Ljava_lang_CharSequence_III;
		}

		/// <summary>
		/// before and count keep the Java meaning: count new characters at start replaced before
		/// old ones.
		/// </summary>
		private static void n_OnTextChanged_Ljava_lang_CharSequence_III(IntPtr jnienv, IntPtr native__this, IntPtr native_sValue, int start, int before, int count)
		{
			TextWatcherAdapter @object = Java.Lang.Object.GetObject<TextWatcherAdapter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.ICharSequence object2 = Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence>(native_sValue, JniHandleOwnership.DoNotTransfer);
			@object.OnTextChanged(object2, start, before, count);
		}

		//
		// Summary:
		//     This method is called to notify you that, within s, the count characters beginning
		//     at start have just replaced old text that had length before.
		//
		// Parameters:
		//   s:
		//     s
		//
		//   start:
		//     start
		//
		//   before:
		//     before
		//
		//   count:
		//     count
		//
		// Java declaration:
		//     void onTextChanged(java.lang.CharSequence s, int start, int before, int count)
		public void OnTextChanged(string sValue, int start, int before, int count)
		{
			// Same wrapping as the string BeforeTextChanged: a temporary Java string, or null, is
			// passed on.
			global::Java.Lang.String javased = ((sValue == null) ? ((global::Java.Lang.String)null) : new global::Java.Lang.String(sValue));
			OnTextChanged(javased, start, before, count);
			if (javased != null)
			{
				javased.Dispose();
			}
		}

		[Register ("afterTextChanged", "(Landroid/text/Editable;)V", "GetAfterTextChanged_Landroid_text_Editable_Handler")]
		public virtual void AfterTextChanged (global::Android.Text.IEditable s)
		{
			// Resolved against class_ref on first use and reused afterwards.
			if (id_afterTextChanged_Landroid_text_Editable_ == IntPtr.Zero)
				id_afterTextChanged_Landroid_text_Editable_ = JNIEnv.GetMethodID (class_ref, "afterTextChanged", "(Landroid/text/Editable;)V");
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (s);

				// A match dispatches virtually to the Java object's implementation; otherwise a
				// managed subclass is calling base, so the Java base method is called
				// non-virtually to avoid looping back into the override.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_afterTextChanged_Landroid_text_Editable_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "afterTextChanged", "(Landroid/text/Editable;)V"), __args);
			} finally {
			}
		}

		[Register ("beforeTextChanged", "(Ljava/lang/CharSequence;III)V", "GetBeforeTextChanged_Ljava_lang_CharSequence_IIIHandler")]
		public virtual void BeforeTextChanged (global::Java.Lang.ICharSequence s, int start, int count, int after)
		{
			if (id_beforeTextChanged_Ljava_lang_CharSequence_III == IntPtr.Zero)
				id_beforeTextChanged_Ljava_lang_CharSequence_III = JNIEnv.GetMethodID (class_ref, "beforeTextChanged", "(Ljava/lang/CharSequence;III)V");
			try {
				// Four slots in Java signature order: the text, then start, count and after.
				JValue[] __args = new JValue [4];
				__args [0] = new JValue (s);
				__args [1] = new JValue (start);
				__args [2] = new JValue (count);
				__args [3] = new JValue (after);

				// Same virtual or non-virtual choice as in AfterTextChanged.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_beforeTextChanged_Ljava_lang_CharSequence_III, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "beforeTextChanged", "(Ljava/lang/CharSequence;III)V"), __args);
			} finally {
			}
		}

		[Register ("onTextChanged", "(Ljava/lang/CharSequence;III)V", "GetOnTextChanged_Ljava_lang_CharSequence_IIIHandler")]
		public virtual void OnTextChanged (global::Java.Lang.ICharSequence s, int start, int before, int count)
		{
			if (id_onTextChanged_Ljava_lang_CharSequence_III == IntPtr.Zero)
				id_onTextChanged_Ljava_lang_CharSequence_III = JNIEnv.GetMethodID (class_ref, "onTextChanged", "(Ljava/lang/CharSequence;III)V");
			try {
				// The order here is start, before, count, unlike beforeTextChanged's start, count,
				// after.
				JValue[] __args = new JValue [4];
				__args [0] = new JValue (s);
				__args [1] = new JValue (start);
				__args [2] = new JValue (before);
				__args [3] = new JValue (count);

				// Same virtual or non-virtual choice as in AfterTextChanged.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onTextChanged_Ljava_lang_CharSequence_III, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onTextChanged", "(Ljava/lang/CharSequence;III)V"), __args);
			} finally {
			}
		}
	}
}
