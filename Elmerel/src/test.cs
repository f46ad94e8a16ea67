/*
 * Portrait-only activity with an AppCompat no-action-bar theme whose only work is to show the
 * AnimeOrientationTest layout.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Content.PM;

namespace Elmerel
{
	[Activity (Label = "test", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]			
	public class test : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.AnimeOrientationTest);
		}
	}
}
