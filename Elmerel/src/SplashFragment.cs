/*
 * Builds three onboarding pages for a view pager, each made entirely in code.
 * SplashFragmentAdapter gives each position a key from CONTENT ("1" to "3"). SplashFragment maps
 * that key to a background image, a title string and a description, plus Login and Sign Up buttons
 * that open those activities. The key is saved in the instance state, so a fragment recreated
 * through the empty constructor rebuilds the same page. An unrecognised key gives a plain dark
 * blue page with both buttons hidden.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace Elmerel
{
	//Splash Fragments Pages
	class SplashFragment : Fragment
	{
		/// <summary>
		/// Bundle key under which mContent survives recreation.
		/// </summary>
		const string KEY_CONTENT = "SplashFragment:Content";
		Context context;
		/// <summary>
		/// Page key. "???" matches no case, so a fragment with neither a constructor argument nor
		/// saved state shows the default page.
		/// </summary>
		string mContent = "???";

		// Used when the framework recreates the fragment; OnCreateView then reads the page from the saved state.
		public SplashFragment() { }

		public SplashFragment(String content, Context _context)
		{
			mContent = content;
			context = _context;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// A saved value overrides the constructor value, because after recreation only the
			// empty constructor has run.
			if ((savedInstanceState != null) && savedInstanceState.ContainsKey(KEY_CONTENT))
			{
				mContent = savedInstanceState.GetString(KEY_CONTENT);
			}

			TextView title_View = new TextView(Activity);
			title_View.Gravity = GravityFlags.Center;
			title_View.TextSize = 26;
			title_View.LayoutParameters = new ViewGroup.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			// The 650-pixel top padding pushes the title, and everything below it, down the page.
			title_View.SetPadding (20, 650, 20, 0);
			title_View.SetTextColor (Android.Graphics.Color.White);

			TextView text_View = new TextView(Activity);
			text_View.Gravity = GravityFlags.Center;
			text_View.TextSize = 20;
			text_View.LayoutParameters = new ViewGroup.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			text_View.SetTextColor (Android.Graphics.Color.White);
			text_View.SetPadding (50, 30, 50, 30);

			LinearLayout layout = new LinearLayout (Activity);
			layout.LayoutParameters = new ViewGroup.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			layout.Orientation = Orientation.Vertical;
			layout.SetGravity (GravityFlags.Center);

			LinearLayout layoutButton = new LinearLayout (Activity);
			// The button row is fixed at 600 pixels wide.
			layoutButton.LayoutParameters = new ViewGroup.LayoutParams (600, ViewGroup.LayoutParams.WrapContent);
			layoutButton.Orientation = Orientation.Horizontal;
			layoutButton.SetGravity (GravityFlags.Bottom);
			layoutButton.SetBackgroundColor (Android.Graphics.Color.Transparent);
			layoutButton.SetPadding (0, 80, 0, 0);

			Button loginbtn = new Button (Activity);
			// TableLayout.LayoutParams supplies a weight, and both buttons' weight of 1.0 splits
			// the row evenly between them.
			loginbtn.LayoutParameters = new TableLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
			loginbtn.Text = "Login";
			loginbtn.Gravity = GravityFlags.Left;
			loginbtn.SetPadding (0,50,0,0);
			loginbtn.SetBackgroundColor (Android.Graphics.Color.Transparent);
			loginbtn.SetTextColor (Android.Graphics.Color.White);

			Button registrarbtn = new Button (Activity);
			registrarbtn.LayoutParameters = new TableLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f);
			registrarbtn.Text = "Sign Up";
			registrarbtn.Gravity = GravityFlags.Right;
			registrarbtn.SetPadding (0,50,0,0);
			registrarbtn.SetBackgroundColor (Android.Graphics.Color.Transparent);
			registrarbtn.SetTextColor (Android.Graphics.Color.White);

			loginbtn.Click += delegate
			{
				Intent loginact = new Intent(Activity, typeof(LoginActivity));
				StartActivity(loginact);
			};
			registrarbtn.Click += delegate
			{
				Intent regact = new Intent(Activity, typeof(RegisterActivity));
				StartActivity(regact);
			};


			// For example, position 1 gets key "2", so the page shows the part2 image and string
			// with the series text. The size set in each case replaces the 20 set above.
			switch (mContent)
			{
			case "1":
				layout.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.part1));
				text_View.Text = "Stay tuned with all your favorite news sites and read your information in one place,and at the same time, create bonds with similar tastes.";
				text_View.SetTextSize (Android.Util.ComplexUnitType.Sp, 15);
				title_View.Text = GetString (Resource.String.part1);
				break;
			case "2":
				layout.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.part2));
				text_View.Text = "Dont look new series to watch or mangas to read, get all the information you need at the moment that it becomes available.";
				text_View.SetTextSize (Android.Util.ComplexUnitType.Sp, 15);
				title_View.Text = GetString (Resource.String.part2);
				break;
			case "3":
				layout.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.part3));
				text_View.Text = "A list that connect with other anime/manga sites to watch all the updates in one place.";
				text_View.SetTextSize (Android.Util.ComplexUnitType.Sp, 15);
				title_View.Text = GetString (Resource.String.part3);
				break;
			// Reached only for keys outside CONTENT, such as the initial "???".
			default:
				layout.SetBackgroundColor(Android.Graphics.Color.DarkBlue);
				registrarbtn.Visibility = Android.Views.ViewStates.Gone;
				loginbtn.Visibility = Android.Views.ViewStates.Gone;
				break;
			}

			layoutButton.AddView (loginbtn);
			layoutButton.AddView (registrarbtn);
			layout.AddView (title_View);
			layout.AddView (text_View);
			layout.AddView (layoutButton);
			return layout;
		}

		/// <summary>
		/// Pairs with the check in OnCreateView so the key outlives configuration changes.
		/// </summary>
		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutString(KEY_CONTENT, mContent);
		}
	}

	//Fragment adapter to select correct page/adapter based on pageview
	public class SplashFragmentAdapter : FragmentPagerAdapter
	{
		/// <summary>
		/// Page keys: position n gets CONTENT[n], so Count must never exceed this length.
		/// </summary>
		public static String[] CONTENT = new String[] { "1","2","3"};
		/// <summary>
		/// Static, so it is shared by all adapter instances and handed to each new page.
		/// </summary>
		public static Context context;
		private int mCount;

		public SplashFragmentAdapter(FragmentManager fm) : base(fm)
		{
			mCount = CONTENT.Count();
		}

		public override int Count
		{
			get { return mCount; }
		}

		/// <summary>
		/// Builds a new fragment on every call. Position must stay below Count, which SetCount
		/// keeps within CONTENT.
		/// </summary>
		public override Fragment GetItem(int position)
		{
			return new SplashFragment(CONTENT[position], context);
		}

		public void SetCount(int count)
		{
			Console.WriteLine("Setting count to " + count);
			// Zero, negative counts or counts above the three keys are ignored silently. A valid
			// count redraws the pager through NotifyDataSetChanged.
			if (count > 0 && count <= CONTENT.Length)
			{
				mCount = count;
				NotifyDataSetChanged();
			}
		}
	}
}
