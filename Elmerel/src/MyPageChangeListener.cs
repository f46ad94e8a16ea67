/*
 * A pager listener that hides the soft keyboard whenever a new page is selected; the scroll
 * callbacks are left empty.
 */
using Android.App;
using Android.Content;
using Android.Support.V4.View;
using Android.Views.InputMethods;

namespace Elmerel
{
	/// <summary>
	/// Hides the keyboard when the pager turns to another page.
	/// </summary>
	public class MyPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
	{
		Activity activity;
		ViewPager pager;

		public MyPageChangeListener(Activity activity, ViewPager pager)
		{
			this.activity = activity;
			this.pager = pager;
		}

		public void OnPageScrollStateChanged(int state)
		{
		}

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
		}

		public void OnPageSelected(int position)
		{
			// With no focused view there is no window token to hide the keyboard from, so nothing
			// is done.
			if (activity.CurrentFocus != null)
			{
				var inputManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
				// NotAlways leaves the keyboard open if it was shown explicitly rather than
				// implicitly.
				inputManager.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
			}
		}
	}
}
