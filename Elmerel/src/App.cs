/*
 * Runs the app's start-up and its first-run signup flow on Android. LoadingApp reads the saved
 * login, asks the server for the user's info, and then opens either the main user screen or the
 * splash screen. RegisterSequence, built on BaseRegisterSequence, loads news bots, users by karma
 * and trending anime. It passes all three to RegisterSequenceFragmentAdapter, which builds one
 * RegisterSequenceFragment per page tag. Each fragment picks its layout from its tag, and the last
 * page reads static counters shared by all fragments before asking the server to mark signup
 * finished. The small classes at the top only hold strings.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Linq;
using System.Net.Cache;
using Elmerel.Core;
using Newtonsoft.Json;
using Android.App;
using Android.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.OS;
using Android.Support.V4.View;
using ViewPagerIndicator;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget.Helper;
using System.Threading.Tasks;
using TabLayout = Android.Support.Design.Widget.TabLayout;

namespace Elmerel
{
    /// <summary>
    /// Holds one setting as a string, which stays null until it is set.
    /// </summary>
    public class AppInitConfiguration
    {
        public AppInitConfiguration()
        { 

        }

        public string ShowSplash { get; set; } 
    }

    /// <summary>
    /// Login and profile fields, all strings and each null until set; the constructor does nothing.
    /// </summary>
    public class UserLogin
    {
        
        public UserLogin(){ }
        public string User {get; set; }
        public string Pass { get; set; }
        public string Session_id { get; set; }
        public string User_id { get; set; }
        public string Email { get; set; } 
        public string Header_Img { get; set; }
        public string User_Img { get; set; }
        public string Welcome { get; set; }

    }

    /// <summary>
    /// Holds one string property, null until set.
    /// </summary>
    public class Languaje
    {
        public Languaje() { }
      
        public string languaje { get; set;}


    }


    /// <summary>
    /// Launcher activity. NoHistory keeps it off the back stack once it opens another screen, so
    /// pressing back from there does not return here.
    /// </summary>
    [Activity(Theme="@style/MyTheme.Splash", MainLauncher = true, NoHistory = true)]
	public class LoadingApp : AppCompatActivity
	{
        public LoadingApp() {}

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();    
            // GAService is reached through its shared instance and initialized with this activity
            // each time the launcher is created.
            GAService.GetGASInstance().Initialize (this);
        }

        /// <summary>
        /// Runs on every resume. It reads the saved login, fetches user info only if a login
        /// exists, and then routes. With an empty login list, userInfo stays null and the Splash
        /// screen opens.
        /// </summary>
        protected async override void OnResume()
        {
            APICall api = new APICall();
            base.OnResume();
            var configuration = new Configuration();
            var list = configuration.GetUserLogin();          
            UserInfo userInfo; 
            if (list.Count > 0)
            {                               
                // Index 2 of the saved list is the value RegisterSequence uses as the session id,
                // and index 3 is the one RegisterSequenceFragment uses as the user id. Both go to
                // GetUserInfo.
                userInfo = await api.GetUserInfo(list[2], list[3]);
            }
            else
            {
                userInfo = null;
            }
               Task task = new Task(() =>
                {
                    System.Threading.Tasks.Task.Delay(10000);

                });

            // The continuation runs on the synchronization context captured here in OnResume, so
            // StartActivity is called on the UI thread.
            task.ContinueWith(t =>
                    {
                        if (userInfo != null){
                          // Only a user with a non-null user_id and welcome equal to "1" goes to
                          // MainUserActivity. For example, welcome "0" or a null user_id opens
                          // Splash, as a null userInfo does.
                          if (userInfo.data.user_id != null && userInfo.data.welcome == "1")
                          {
                              this.StartActivity(typeof(MainUserActivity));
                          }
                          else
                           {
                               this.StartActivity(typeof(Splash));
                           }
                       }
                       else{
                            this.StartActivity(typeof(Splash));    
                        }

                    }, TaskScheduler.FromCurrentSynchronizationContext());
                    // ContinueWith is attached before Start, and the continuation runs once this
                    // task completes.
                    task.Start();           



        }
    }
        

    /// <summary>
    /// Portrait-only activity that hosts the five signup pages and declares the MAIN action intent
    /// filter.
    /// </summary>
    [Activity(Label="RegisterSequence",ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = false, Theme = "@style/MyTheme")]
    [IntentFilter(new[] { "android.intent.action.MAIN" })]    
    public class RegisterSequence : BaseRegisterSequence
    {
        string session_id;
        APICall api = new APICall();
        public RegisterSequence()
        {
        }

        // Async void. Base setup and the layout come first, then the three server calls run one
        // after another, each awaited before the next. The pager is wired only after all three
        // results exist.
        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.FragmentPager);
            var configuration = new Configuration();
            var list = configuration.GetUserLogin();
            if(list.Count > 0)
            {
                session_id = list[2];
            }else
            {
                // With no saved login this opens the login screen instead.
                StartActivity(typeof(LoginActivity));
                Finish();
                return;
            }
            // Each call uses the saved session. The manga/anime call passes "50", "trending" and
            // "anime" as its three filter arguments.
            var feedNews = await api.GetBots(session_id); 
            var listFavoriteUsers = await api.GetUsersByKarma(session_id);
            var mangaAnimeFavorite = await api.GetMangaAnimeByState(session_id, "50","trending", "anime");
            // The adapter keeps all three result objects and gives them to every page fragment it
            // creates; each page uses only the one that matches its tag.
            mAdapter = new RegisterSequenceFragmentAdapter (SupportFragmentManager, feedNews, listFavoriteUsers, mangaAnimeFavorite);
            mPager = (ViewPager)FindViewById(Resource.Id.pager);
            mPager.Adapter = mAdapter;
            mIndicator = (CirclePageIndicator)FindViewById(Resource.Id.indicator);
            mIndicator.SetViewPager(mPager);
            mIndicator.SetOnPageChangeListener (new MyPageChangeListener (this,mPager));

        }

        // Back is intercepted. It sends the app to the home screen and returns false without
        // calling base, so the default OnKeyDown handling never runs for Back.
        public override bool OnKeyDown( Keycode keyCode, KeyEvent e ){
            if ( e.KeyCode == Keycode.Back )
            {
                minimizeApp();
                return false;
            }
            return base.OnKeyDown( keyCode, e);
        }

        // Starts the home activity through CategoryHome; this activity is not finished and stays
        // behind it.
        public void minimizeApp ()
        {
            Intent intent = new Intent(Intent.ActionMain);
            intent.AddCategory(Intent.CategoryHome);
            // The home screen is started as a task of its own.
            intent.SetFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }

    }

    /// <summary>
    /// Pager adapter for the signup pages. Each page is a new RegisterSequenceFragment tagged with
    /// the CONTENT entry at its position.
    /// </summary>
    public class RegisterSequenceFragmentAdapter : FragmentPagerAdapter
	{
        /// <summary>
        /// Page tags in pager order: "1" import, "2" news, "3" manga/anime, "4" friends, and "5"
        /// the finish page, which the fragment reaches through its final else branch.
        /// </summary>
        public static string[] CONTENT = new string[]{"1", "2", "3", "4", "5"};
		public static Context context ;
		int mCount;


        private Core.FeedNews feedNews;
        private Core.Users listFavoriteUsers;
        private Core.MangaAnimeState mangaAnimeFavorite;

        public RegisterSequenceFragmentAdapter(Android.Support.V4.App.FragmentManager fm, FeedNews _feedNews, Users _listFavoriteUsers, MangaAnimeState _mangaAnimeFavorite) : base(fm)
		{
			// Starts with all five pages shown.
			mCount = CONTENT.Count();
            this.feedNews = _feedNews;
            this.listFavoriteUsers = _listFavoriteUsers;
            this.mangaAnimeFavorite = _mangaAnimeFavorite;
		}

		public override Android.Support.V4.App.Fragment GetItem(int position)
		{
            // For example, position 2 gives tag "3", so the fragment builds its manga/anime
            // adapter from mangaAnimeFavorite. The static context field is passed as it stands.
            return new RegisterSequenceFragment(CONTENT [position],context,this.feedNews, this.listFavoriteUsers, this.mangaAnimeFavorite);
		}

		public override int Count
		{
			get
			{
				return mCount;
			}
		}

		/// <summary>
		/// Counts outside 1 to CONTENT.Length are ignored, since GetItem indexes CONTENT.
		/// </summary>
		public void SetCount (int count)
		{
			// For example, SetCount(3) shows only pages "1" to "3", while SetCount(0) or
			// SetCount(6) leaves the count unchanged and sends no change notice.
			if (count > 0 && count <= CONTENT.Length) {
				mCount = count;
				NotifyDataSetChanged ();
			}
		}


	}

    /// <summary>
    /// One signup page whose layout and adapter depend on its tag string. The static fields are
    /// shared by every instance, so the finish page can read state that belongs to the whole
    /// sequence.
    /// </summary>
    class RegisterSequenceFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Stays "???" for a fragment built with no tag and no saved state, which then shows the
        /// finish layout.
        /// </summary>
        string mContent = "???";
        string session_id;
        string user_id;

        private const string KEY_CONTENT = "RegisterSequenceFragment:Content";
        Context context;

        private Core.FeedNews feedNews;
        private Core.Users listFavoriteUsers;
        private Core.MangaAnimeState mangaAnimeFavorite;

        private Elmerel.RegisterFeedNewsAdapter feedNewsAdapter;
        private Elmerel.RegisterMangaAnimeFavoriteAdapter RegisterMangaAnimeFavorite;
        private Elmerel.RegisterNewFriendRegisterAdapter RegisterNewFriendRegisterAdapter;
        
        /// <summary>
        /// Read by the finish button: validNews must be above zero before validMangaAnime is
        /// checked.
        /// </summary>
        public static int validNews;
        public static int validMangaAnime;
        /// <summary>
        /// Sized to the item counts when pages "2", "3" and "4" are constructed. A new fragment for
        /// the same page replaces the array with a zero-filled one of the current size.
        /// </summary>
        public static int[] chsNews;
        public static int[] chsMangaAnime;
        public static int[] chsFriends;

        // Used when the framework recreates the fragment; OnCreateView then reads the page from the saved state.
        public RegisterSequenceFragment() { }

        /// <summary>
        /// Takes the session id and user id from the saved login, then builds only the adapter its
        /// tag needs. Tags "1" and "5" build none.
        /// </summary>
        public RegisterSequenceFragment(string content, Context _context, FeedNews _feedNews, Users _listFavoriteUsers, MangaAnimeState _mangaAnimeFavorite)
        {
            mContent = content;
            context = _context;
            this.feedNews = _feedNews;
            this.listFavoriteUsers = _listFavoriteUsers;
            this.mangaAnimeFavorite = _mangaAnimeFavorite;
            var configuration = new Configuration();
            List<string> list = configuration.GetUserLogin();

            if(list.Count > 0)
            {
                this.session_id = list [2];
                this.user_id = list [3];
            }else{
                // Without a saved login, the login screen is started through the passed context.
                // Construction then continues with null ids.
                _context.StartActivity(typeof(LoginActivity));
            }
            if (content == "2")
            {
                chsNews = new int[feedNews.data.Count];
                this.feedNewsAdapter = new RegisterFeedNewsAdapter(feedNews, session_id);
            }
            else if (content == "3")
            {
                chsMangaAnime = new int[mangaAnimeFavorite.data.Count];
                this.RegisterMangaAnimeFavorite = new RegisterMangaAnimeFavoriteAdapter(mangaAnimeFavorite, session_id);
            }
            else if (content == "4")
            {
                chsFriends = new int[listFavoriteUsers.data.Count];
                this.RegisterNewFriendRegisterAdapter = new RegisterNewFriendRegisterAdapter(listFavoriteUsers, session_id);
            }
        }

        /// <summary>
        /// The tag is restored before the layout is chosen, so a recreated fragment shows the page
        /// it saved.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var api = new APICall();
            if (savedInstanceState != null && savedInstanceState.ContainsKey(KEY_CONTENT)) {
                mContent = savedInstanceState.GetString (KEY_CONTENT);
            }

            View v;
            if (mContent == "1")
            {
                v = inflater.Inflate(Resource.Layout.RegisterImport, null);
                var spinner = v.FindViewById<Spinner> (Resource.Id.spinnerSites);
                var txtUsername = v.FindViewById<TextView>(Resource.Id.txtUsernameFind);
                var btnImport = v.FindViewById<Button> (Resource.Id.btnImportData);
                var adapter = ArrayAdapter.CreateFromResource(
                    spinner.Context, Resource.Array.sites_load, Android.Resource.Layout.SimpleSpinnerItem);
                
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinner.Adapter = adapter;
                // Nothing happens when the username field is empty. The selected spinner entry is
                // sent as text along with the name.
                btnImport.Click += async (sender,e)=>{ 
                    if(!String.IsNullOrEmpty(txtUsername.Text))
                    {    
                        // "Ready!" appears and the field is cleared only when the server took the
                        // import; otherwise its answer is shown.
                        var imported = await api.ImportList(session_id, user_id, txtUsername.Text, spinner.SelectedItem.ToString() );
                        if (imported.status.Type == "error")
                        {
                            // A null server message falls back to the NoInternet string.
                            Toast.MakeText(btnImport.Context, imported.status.Message ?? GetString(Resource.String.NoInternet), ToastLength.Long).Show();
                            return;
                        }
                        Toast.MakeText(btnImport.Context, "Ready!", ToastLength.Long).Show();
                        txtUsername.Text = string.Empty;
                    }
                };
            }
            else if (mContent == "2")
            {
                v = inflater.Inflate(Resource.Layout.RecycleView, null);
                var mLayoutManager = new LinearLayoutManager(v.Context);               
                var mRecyclerView = v.FindViewById<RecyclerView>(Resource.Id.RecycleView);

                mRecyclerView.SetLayoutManager(mLayoutManager);
                var txtend = v.FindViewById<TextView>(Resource.Id.end);
                txtend.Text = GetString(Resource.String.updateTable);
                mRecyclerView.SetAdapter(this.feedNewsAdapter);
            }
            else if (mContent == "3")
            {
                v = inflater.Inflate(Resource.Layout.RecycleView, null);
                // Two-column vertical grid. Pages "3" and "4" use it, while page "2" uses a
                // single-column list.
                var mLayoutManager = new GridLayoutManager(v.Context, 2, GridLayoutManager.Vertical, false);
                var mRecyclerView1 = v.FindViewById<RecyclerView>(Resource.Id.RecycleView);

                mRecyclerView1.SetLayoutManager(mLayoutManager);
                var txtend = v.FindViewById<TextView>(Resource.Id.end);
                txtend.Text = GetString(Resource.String.updateAnimeList);
                mRecyclerView1.SetAdapter(this.RegisterMangaAnimeFavorite);
            }
            else if (mContent == "4")
            {
                
                v = inflater.Inflate(Resource.Layout.RecycleView, null);
                var mLayoutManager = new GridLayoutManager(v.Context, 2, GridLayoutManager.Vertical, false);
                var mRecyclerView2 = v.FindViewById<RecyclerView>(Resource.Id.RecycleView);
                
                mRecyclerView2.SetLayoutManager(mLayoutManager);
                var txtend = v.FindViewById<TextView>(Resource.Id.end);
                txtend.Text = GetString(Resource.String.updateFriendList);
                mRecyclerView2.SetAdapter(this.RegisterNewFriendRegisterAdapter);
            }
            else
            {
                // Any tag other than "1" to "4" lands here, including "5" and the default "???".
                v = inflater.Inflate(Resource.Layout.RegisterFinish, null);
                var btnFinish = v.FindViewById<Button>(Resource.Id.btnRegisterFinish);

                btnFinish.Click += async (sender, e) =>
                {
                    // The checks run in order. With no news picked it shows favoriteNews; with
                    // news but no manga/anime it shows favoriteAnime; only with both does it call
                    // UpdateWelcome.
                    if (validNews > 0)
                    {
                        if(validMangaAnime > 0)
                        {
                            // The main screen opens only once the server has recorded that signup
                            // is done; otherwise its answer is shown.
                            var welcome = await api.UpdateWelcome(this.user_id, this.session_id);
                            if (welcome.status.Type == "error")
                                Toast.MakeText(btnFinish.Context, welcome.status.Message ?? GetString(Resource.String.NoInternet), ToastLength.Long).Show();
                            else
                                StartActivity(new Intent( btnFinish.Context, typeof(MainUserActivity)));
                        }else
                        {
                            Toast.MakeText(btnFinish.Context, GetString(Resource.String.favoriteAnime), ToastLength.Long).Show();
                        }
                    }
                    else
                    {
                        Toast.MakeText(btnFinish.Context, GetString(Resource.String.favoriteNews), ToastLength.Long).Show();
                    }

                };
                
            }

            return v;
        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Storing the tag under KEY_CONTENT lets OnCreateView pick the same page after the
            // fragment is recreated.
            outState.PutString(KEY_CONTENT, mContent);
        }
    }

    /// <summary>
    /// Holds the adapter, pager and indicator that RegisterSequence assigns in OnCreate.
    /// </summary>
    [Activity(Label = "BaseRegisterSequence")]
    public class BaseRegisterSequence : FragmentActivity
    {
        public RegisterSequenceFragmentAdapter mAdapter;
        public ViewPager mPager;
        public PageIndicator mIndicator;
        Random RANDOM = new Random();


        /// <summary>
        /// Returns true without adding any items, so the options menu is allowed but has no
        /// entries.
        /// </summary>
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            return true;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            return base.OnOptionsItemSelected(item);
        }
    }

}
