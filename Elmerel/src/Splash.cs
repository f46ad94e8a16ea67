using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using ViewPagerIndicator;

namespace Elmerel
{
	/// <summary>
	/// The intro shown before logging in: pages that lead to log in and sign up.
	/// </summary>
	[Activity(Label = "Elmerel", Theme = "@style/MyTheme.Splash", ScreenOrientation = ScreenOrientation.Portrait)]
	public class Splash : FragmentActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.FragmentPager);
			SplashFragmentAdapter.context = this;
			var pager = FindViewById<ViewPager>(Resource.Id.pager);
			pager.Adapter = new SplashFragmentAdapter(SupportFragmentManager);
			var indicator = FindViewById<CirclePageIndicator>(Resource.Id.indicator);
			indicator.SetViewPager(pager);
		}
	}
}
