/*
 * Concrete subclass of the abstract GestureDetectorListenerAdapter that the runtime can use to
 * wrap an existing Java object, because the abstract base cannot be instantiated itself.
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
	// Metadata.xml XPath class reference: path="/api/package[@name='com.arlib.floatingsearchview.util.adapter']/class[@name='GestureDetectorListenerAdapter']"
	[global::Android.Runtime.Register("com/arlib/floatingsearchview/util/adapter/GestureDetectorListenerAdapter", DoNotGenerateAcw = true)]
	internal class GestureDetectorListenerAdapterInvoker : GestureDetectorListenerAdapter
	{

		/// <summary>
		/// Wraps an existing JNI handle; transfer says whether this wrapper takes over the
		/// reference or leaves it with the caller.
		/// </summary>
		public GestureDetectorListenerAdapterInvoker(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}
		protected override global::System.Type ThresholdType
		{

			// Returning the invoker's own type makes a GetType() == ThresholdType comparison hold
			// for its instances.
			get { return typeof(GestureDetectorListenerAdapterInvoker); }
		}

	}
}
