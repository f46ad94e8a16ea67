/*
 * Concrete subclass of the abstract TextWatcherAdapter that the runtime can use to wrap an
 * existing Java text watcher as a managed instance.
 */
using System;
using Java.Interop;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;

namespace FloatingSearchViews.Utils.Adapters
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.arlib.floatingsearchview.util.adapter']/class[@name='TextWatcherAdapter']"
	[global::Android.Runtime.Register("com/arlib/floatingsearchview/util/adapter/TextWatcherAdapter", DoNotGenerateAcw = true)]
	internal class TextWatcherAdapterInvoker : TextWatcherAdapter
	{

		/// <summary>
		/// Wraps an existing JNI handle; transfer says who owns the reference.
		/// </summary>
		public TextWatcherAdapterInvoker(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}
		protected override global::System.Type ThresholdType
		{

			// Matching GetType() sends the base text-change calls down the virtual JNI path to the
			// Java object's own code.
			get { return typeof(TextWatcherAdapterInvoker); }
		}

	}
}
