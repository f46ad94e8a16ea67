/*
 * Concrete subclass of the abstract OnItemTouchListenerAdapter that the runtime can use to wrap an
 * existing Java listener object as a managed instance.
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
	// Metadata.xml XPath class reference: path="/api/package[@name='com.arlib.floatingsearchview.util.adapter']/class[@name='OnItemTouchListenerAdapter']"
	[global::Android.Runtime.Register("com/arlib/floatingsearchview/util/adapter/OnItemTouchListenerAdapter", DoNotGenerateAcw = true)]
	internal class OnItemTouchListenerAdapterInvoker : OnItemTouchListenerAdapter
	{

		/// <summary>
		/// Wraps an existing JNI handle; transfer says who owns the reference afterwards.
		/// </summary>
		public OnItemTouchListenerAdapterInvoker(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}
		protected override global::System.Type ThresholdType
		{

			// Because this matches GetType(), the base class's touch methods take the virtual JNI
			// path and run the wrapped Java object's own implementation.
			get { return typeof(OnItemTouchListenerAdapterInvoker); }
		}

	}
}
