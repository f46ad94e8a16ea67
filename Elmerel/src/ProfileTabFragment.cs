/*
 * Builds one tab of a user's profile screen as a RecyclerView. Depending on the tab position, the
 * tab shows the user's feed, favourite feed, anime or manga list, friends or follows, or a
 * private-profile placeholder. Each constructor takes the data for one kind of tab, and
 * OnCreateView picks a setup method that attaches a layout manager and an adapter. The anime and
 * manga tabs hook a floating action button on the host activity that opens a status dialog;
 * picking a status calls UpdateAnime or UpdateManga, which fetch or reuse that status's list and
 * refill the adapter. The feed tabs attach a scroll listener whose load-more event calls
 * GetMoreFeed, guarded by isbusy, to append the next page to tabFeedAdapter.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Elmerel.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elmerel
{
    /// <summary>
    /// One instance serves one tab: tab_position is fixed by the constructor and is read by
    /// OnCreateView to choose the layout and by GetMoreFeed to choose the endpoint.
    /// </summary>
    public class ProfileTabFragment : Fragment
    {
        /// <summary>
        /// Passed unchanged to every API call and adapter this fragment creates, together with
        /// user_id.
        /// </summary>
        private string session_id;
        private string user_id;
        /// <summary>
        /// Set only by the manga/anime constructor and handed to TabMangaAnimeAdapter; it stays
        /// null for the friend and feed tabs.
        /// </summary>
        private string option;
        /// <summary>
        /// 1 is the user feed, 2 anime, 3 manga, 4 friends, 5 follows and 6 the favourite feed;
        /// OnCreateView treats any other value as the user feed.
        /// </summary>
        private int tab_position;

        /// <summary>
        /// Set by RecyclerViewManga and refilled by UpdateManga, so UpdateManga can only run once
        /// the manga tab's view has been built.
        /// </summary>
        private TabMangaAnimeAdapter tabMangaAdapter;
        /// <summary>
        /// Set by RecyclerViewAnime and refilled by UpdateAnime, with the same ordering rule as the
        /// manga adapter.
        /// </summary>
        private TabMangaAnimeAdapter tabAnimeAdapter;
        private FriendFollowAdapter tabFriendsAdapter;
        /// <summary>
        /// One collection serves both the friends tab (4) and the follows tab (5); only the type
        /// string given to the adapter differs.
        /// </summary>
        public Friends friendCollection;
        /// <summary>
        /// Starts as the collection given to the feed constructor and is replaced by each page that
        /// GetMoreFeed loads.
        /// </summary>
        public Feed feedCollection;
        /// <summary>
        /// The manga/anime constructor points this field and animeCollections at the same object;
        /// UpdateManga and UpdateAnime later repoint them at the list for the chosen status.
        /// </summary>
        public Manga mangaCollections;
        public Manga animeCollections;
        private int optionManga;
        /// <summary>
        /// Per-status cache filled by UpdateManga: option 1 goes to mangaWatching, 2 to
        /// mangaCompleted, 3 to mangaPlanToWatch, 4 to mangaOnHold and 5 to mangaDropped. Each
        /// stays null until its first fetch.
        /// </summary>
        Manga mangaWatching;
        Manga mangaCompleted;
        Manga mangaPlanToWatch;
        Manga mangaOnHold;
        Manga mangaDropped;
        /// <summary>
        /// The same per-status cache for UpdateAnime, with the option numbers mapped to these
        /// fields in the same order.
        /// </summary>
        Manga animeWatching;
        Manga animeCompleted;
        Manga animePlanToWatch;
        Manga animeOnHold;
        Manga animeDropped;
        UserInfo userInfo;
        /// <summary>
        /// The adapter that GetMoreFeed appends pages to; it is set by RecyclerViewFeed or by
        /// RecyclerViewFeedFavorite.
        /// </summary>
        private FeedAdapter tabFeedAdapter;
        /// <summary>The dialog-opening handler this tab put on the activity's fab.</summary>
        private EventHandler fabClick;

        /// <summary>
        /// Used for the anime (2) and manga (3) tabs; the one collection passed in seeds both list
        /// fields.
        /// </summary>
        public ProfileTabFragment(string session_id, string user_id, int position, Manga mangaCollections, string option, UserInfo userInfo)
        {
            this.session_id = session_id;
            this.user_id = user_id;
            this.tab_position = position;
            this.option = option;
            this.mangaCollections = mangaCollections;
            animeCollections = mangaCollections;
            this.userInfo = userInfo;
        }

        /// <summary>
        /// Used for the friends (4) and follows (5) tabs.
        /// </summary>
        public ProfileTabFragment(string session_id, string user_id, int position, Friends friendCollections, UserInfo userInfo)
        {
            this.session_id = session_id;
            this.user_id = user_id;
            this.tab_position = position;
            this.friendCollection = friendCollections;
            this.userInfo = userInfo;
        }

        /// <summary>
        /// Used for the feed tabs (1, 6 and any unknown position).
        /// </summary>
        public ProfileTabFragment(string session_id, string user_id, int position, Feed feedCollections, UserInfo userInfo)
        {
            this.session_id = session_id;
            this.user_id = user_id;
            this.tab_position = position;
            this.feedCollection = feedCollections;
            this.userInfo = userInfo;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.tabitem, container, false);
            // The root of tabitem is expected to be a RecyclerView; the cast wraps the same Java
            // object, which is what gets returned.
            var recyclerView = view.JavaCast<RecyclerView>();
            bool isprivate = false;

            // Example: on one's own profile with an empty is_friend.friend_id the flag is set;
            // otherwise it is set only when profile_privacy is the string "0".
            if (userInfo.data.my_profile && string.IsNullOrEmpty(userInfo.data.is_friend.friend_id))
            {
                isprivate = true;
            }
            else if (userInfo.data.profile_privacy == "0")
            {
                isprivate = true;
            }

            // The tab's real content is built when the flag is set or a feed with data was
            // supplied; every other case falls through to the placeholder adapter.
            if(isprivate || feedCollection?.data != null)
            { 

                switch (tab_position)
                {
                    case 1 :
                        RecyclerViewFeed(recyclerView, feedCollection, session_id, user_id, userInfo);
                        break;
                    case 2:
                        RecyclerViewAnime(recyclerView, animeCollections, inflater);
                        break;
                    case 3:
                        RecyclerViewManga(recyclerView, mangaCollections, inflater);
                        break;
                    case 4:
                        RecyclerViewFriendFollow(recyclerView, friendCollection, "friend", userInfo);
                        break;
                    case 5:
                        RecyclerViewFriendFollow(recyclerView, friendCollection, "follow", userInfo);
                        break;
                    case 6:
                        RecyclerViewFeedFavorite(recyclerView, feedCollection, session_id, user_id, userInfo);
                        break;
                    // A position outside 1–6, such as 0, shows the user feed.
                    default:
                        RecyclerViewFeed(recyclerView, feedCollection, session_id, user_id, userInfo);
                        break;
                }
            }
            else
            {
                // PrivateUserAdapter is built without data, so this list shows no user content.
                RecyclerViewPrivateProfile(recyclerView);
            }

            return recyclerView;
        }

        /// <summary>
        /// Shows the manga list and wires the activity's fab to a status dialog that reloads the
        /// list through UpdateManga. The method awaits nothing, so all of its setup runs before
        /// OnCreateView returns.
        /// </summary>
        private async void RecyclerViewManga(RecyclerView recyclerView, Manga mangaCollections, LayoutInflater inflater)
        {
            // Index is status minus one: status 3 maps to radios[2], the planned button.
            List<int> radios = new List<int> { Resource.Id.write, Resource.Id.progress, Resource.Id.planned, Resource.Id.hold, Resource.Id.dropped };

            // The fab is looked up on the host Activity, so the fragment must be attached when its
            // view is created.
            FloatingActionButton fab = Activity.FindViewById<FloatingActionButton>(Resource.Id.fab);

            recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));

            // This local is captured by the handlers below, so the chosen status lasts across
            // dialog openings while this view lives; each new view of the tab starts again at 1.
            int optionManga = 1;

            // The handler from an earlier view of this tab is taken off the activity's fab first,
            // so one tap opens one dialog.
            fab.Click -= fabClick;
            // The handler is stored in fabClick in the same statement, so the next call can remove
            // exactly this delegate.
            fab.Click += fabClick = async (sender, e) =>
            {
                // A fresh dialog layout is inflated for each tap, so the button handlers below are
                // attached to new buttons every time.
                View view = inflater.Inflate(Resource.Layout.editdialog, null);
                AlertDialog.Builder editdialog = new AlertDialog.Builder(recyclerView.Context);
                editdialog.SetView(view);
                var dialog = editdialog.Create();
                dialog.Show();

                RadioButton read = view.FindViewById<RadioButton>(Resource.Id.write);
                RadioButton progress = view.FindViewById<RadioButton>(Resource.Id.progress);
                RadioButton planned = view.FindViewById<RadioButton>(Resource.Id.planned);
                RadioButton hold = view.FindViewById<RadioButton>(Resource.Id.hold);
                RadioButton dropped = view.FindViewById<RadioButton>(Resource.Id.dropped);
                RadioGroup radioGroup = view.FindViewById<RadioGroup>(Resource.Id.radioGroup);
                // RadioGroup.Check changes the selection without raising the buttons' Click
                // handlers, so no load starts from this or from the Check at the end.
                radioGroup.Check(Resource.Id.write);

                read.Click += async (sender_, e_) =>
                {
                    // Tapping the status already shown does no load and only closes the dialog;
                    // otherwise the list passed in is emptied before the new one is fetched.
                    if(optionManga != 1) { 
                        mangaCollections.data.Clear();
                        await UpdateManga(session_id, user_id, 1);
                        optionManga = 1;
                    }
                    // Dismiss runs after the await, so the dialog stays open until the list for
                    // the new status is in the adapter.
                    dialog.Dismiss();
                };

                progress.Click += async (sender_, e_) =>
                {
                    if (optionManga != 2) { 
                        mangaCollections.data.Clear();
                        await UpdateManga(session_id, user_id, 2);
                        // Only this branch also checks its own radio button before the dialog
                        // closes.
                        radioGroup.Check(Resource.Id.progress);
                        optionManga = 2;
                    }
                    dialog.Dismiss();
                };

                planned.Click += async (sender_, e_) =>
                {
                    if (optionManga != 3) { 
                        mangaCollections.data.Clear();
                        await UpdateManga(session_id, user_id, 3);
                        optionManga = 3;
                    }
                    dialog.Dismiss();
                };

                hold.Click += async (sender_, e_) =>
                {
                    if(optionManga != 4) { 
                        mangaCollections.data.Clear();
                        await UpdateManga(session_id, user_id, 4);
                        optionManga = 4;
                    }
                    dialog.Dismiss();
                };

                dropped.Click += async (sender_, e_) =>
                {
                    if (optionManga != 5) { 
                        mangaCollections.data.Clear();
                        await UpdateManga(session_id, user_id, 5);
                        optionManga = 5;
                    }
                    dialog.Dismiss();
                };

                // Shows the current status in the group: with optionManga 4, radios[3] (hold) is
                // checked.
                radioGroup.Check(radios[optionManga - 1]);
            };

            // The adapter starts on the collection given to the constructor; later status changes
            // rewrite tabMangaAdapter.mangas.data in place rather than creating a new adapter.
            tabMangaAdapter = new TabMangaAnimeAdapter(mangaCollections, session_id, option);
            recyclerView.SetAdapter(tabMangaAdapter);
        }

        /// <summary>
        /// Anime version of RecyclerViewManga: it uses the fabAnime button, its own optionAnime
        /// status and UpdateAnime, with the same dialog flow.
        /// </summary>
        private async void RecyclerViewAnime(RecyclerView recyclerView, Manga animeCollections, LayoutInflater inflater)
        {
            List<int> radios = new List<int> { Resource.Id.write, Resource.Id.progress, Resource.Id.planned, Resource.Id.hold, Resource.Id.dropped };

            FloatingActionButton fab = Activity.FindViewById<FloatingActionButton>(Resource.Id.fabAnime);

            recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));

            // Captured by the handlers like optionManga, and reset to 1 whenever the view is
            // rebuilt.
            int optionAnime = 1;

            // fabClick is shared with the manga tab's handler, but a fragment only ever builds one
            // of the two tabs, so it holds this tab's delegate.
            fab.Click -= fabClick;
            fab.Click += fabClick = async (sender, e) =>
            {
                View view = inflater.Inflate(Resource.Layout.editdialog, null);
                AlertDialog.Builder editdialog = new AlertDialog.Builder(recyclerView.Context);
                editdialog.SetView(view);
                var dialog = editdialog.Create();
                dialog.Show();

                RadioButton read = view.FindViewById<RadioButton>(Resource.Id.write);
                RadioButton progress = view.FindViewById<RadioButton>(Resource.Id.progress);
                RadioButton planned = view.FindViewById<RadioButton>(Resource.Id.planned);
                RadioButton hold = view.FindViewById<RadioButton>(Resource.Id.hold);
                RadioButton dropped = view.FindViewById<RadioButton>(Resource.Id.dropped);
                RadioGroup radioGroup = view.FindViewById<RadioGroup>(Resource.Id.radioGroup);
                radioGroup.Check(Resource.Id.write);

                read.Click += async (sender_, e_) =>
                {
                    if(optionAnime != 1) { 
                        animeCollections.data.Clear();
                        await UpdateAnime(session_id, user_id, 1);
                        optionAnime = 1;
                    }
                    dialog.Dismiss();
                };

                progress.Click += async (sender_, e_) =>
                {
                    if (optionAnime != 2) { 
                        animeCollections.data.Clear();
                        await UpdateAnime(session_id, user_id, 2);
                        radioGroup.Check(Resource.Id.progress);
                        optionAnime = 2;
                    }
                    dialog.Dismiss();
                };

                planned.Click += async (sender_, e_) =>
                {
                    if (optionAnime != 3) { 
                        animeCollections.data.Clear();
                        await UpdateAnime(session_id, user_id, 3);
                        optionAnime = 3;
                    }
                    dialog.Dismiss();
                };

                hold.Click += async (sender_, e_) =>
                {
                    if(optionAnime != 4) { 
                        animeCollections.data.Clear();
                        await UpdateAnime(session_id, user_id, 4);
                        optionAnime = 4;
                    }
                    dialog.Dismiss();
                };

                dropped.Click += async (sender_, e_) =>
                {
                    if (optionAnime != 5) { 
                        animeCollections.data.Clear();
                        await UpdateAnime(session_id, user_id, 5);
                        optionAnime = 5;
                    }
                    dialog.Dismiss();
                };

                // Example: after choosing dropped (5), the next dialog opens with radios[4]
                // checked.
                radioGroup.Check(radios[optionAnime - 1]);
            };

            tabAnimeAdapter = new TabMangaAnimeAdapter(animeCollections, session_id, option);
            recyclerView.SetAdapter(tabAnimeAdapter);
        }

        /// <summary>
        /// One adapter class serves both lists; type is "friend" for tab 4 and "follow" for tab 5.
        /// </summary>
        private async void RecyclerViewFriendFollow(RecyclerView recyclerView, Friends friendCollections, string type, UserInfo userInfo)
        {
            recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
            tabFriendsAdapter = new FriendFollowAdapter(friendCollections, session_id, type, userInfo);
            recyclerView.SetAdapter(tabFriendsAdapter);
        }

        /// <summary>
        /// Shows the user's feed and loads further pages as the user scrolls.
        /// </summary>
        private async void RecyclerViewFeed(RecyclerView recyclerView, Feed feedCollection, string session_id, string user_id, UserInfo userInfo)
        {
            DisplayMetrics metrics = Resources.DisplayMetrics;
            // Converts the screen width from pixels to dp for the adapter: 1080 px at density 3.0
            // gives 360.
            int width = (int)((metrics.WidthPixels) / Resources.DisplayMetrics.Density);

            LinearLayoutManager layoutManager = new LinearLayoutManager(recyclerView.Context);
            recyclerView.SetLayoutManager(layoutManager);


            tabFeedAdapter = new FeedAdapter(feedCollection, session_id, "profile", userInfo, width);

            // The listener needs the layout manager to tell when the end of the list is near and
            // then raises LoadMoreEvent.
            var _xamarinRecyclerViewOnScrollListener = new XamarinRecyclerViewOnScrollListener(layoutManager);
            recyclerView.SetAdapter(tabFeedAdapter);

            _xamarinRecyclerViewOnScrollListener.LoadMoreEvent += async (object sender, EventArgs e) =>
            {
                // isbusy is set by GetMoreFeed before its first await, so scroll events that
                // arrive during a load do nothing.
                if (!isbusy)
                {
                    // The cursor for the next page is the Added_date_timestamp of the last item in
                    // the collection passed in; that list must hold at least one item for Last()
                    // to succeed.
                    int last = feedCollection.data.Last().Added_date_timestamp;

                    // With no connection the event is dropped, and a later scroll tries again.
                    if (Utilities.CheckForInternetConnection())
                    {
                        await GetMoreFeed(last.ToString(), session_id, user_id);
                    }
                }
            };

            recyclerView.AddOnScrollListener(_xamarinRecyclerViewOnScrollListener);
        }

        /// <summary>
        /// Favourite-feed version of RecyclerViewFeed; GetMoreFeed picks the favourites endpoint
        /// because tab_position is 6.
        /// </summary>
        private async void RecyclerViewFeedFavorite(RecyclerView recyclerView, Feed feedCollection, string session_id, string user_id, UserInfo userInfo)
        {
            //** The CardView will not be as wide as the screen by default. To make this happen, we'll have to do it manually.
            //      Get the widthPixels of the display we're on.
            DisplayMetrics metrics = Resources.DisplayMetrics;
            int width = (int)((metrics.WidthPixels) / Resources.DisplayMetrics.Density);

            // Creating Material Design list layout, using Linear Layout.
            LinearLayoutManager layoutManager = new LinearLayoutManager(recyclerView.Context);

            recyclerView.SetLayoutManager(layoutManager);

            // ** Pass 'width' into the constructor of the adapter.
            FeedAdapter favoriteFeedAdapter = new FeedAdapter(feedCollection, session_id, "profile", userInfo, width);

            var _xamarinRecyclerViewOnScrollListener = new XamarinRecyclerViewOnScrollListener(layoutManager);
            recyclerView.SetAdapter(favoriteFeedAdapter);

            // As in RecyclerViewFeed: GetMoreFeed appends the next page to tabFeedAdapter, here
            // from the favourites endpoint.
            tabFeedAdapter = favoriteFeedAdapter;
            // The connection check only runs when no load is in progress.
            _xamarinRecyclerViewOnScrollListener.LoadMoreEvent += async (object sender, EventArgs e) =>
            {
                if (!isbusy && Utilities.CheckForInternetConnection())
                {
                    await GetMoreFeed(feedCollection.data.Last().Added_date_timestamp.ToString(), session_id, user_id);
                }
            };
            recyclerView.AddOnScrollListener(_xamarinRecyclerViewOnScrollListener);
        }

        /// <summary>
        /// Fetches the page of feed items older than timestamp, appends it to tabFeedAdapter and
        /// returns that page.
        /// </summary>
        public async Task<Feed> GetMoreFeed(string timestamp, string session_id, string user_id)
        {
            Elmerel.Core.APICall apicall;
            
            try
            {
                // Set before the first await, so the scroll handlers see the load as running at
                // once.
                isbusy = true;
                apicall = new Elmerel.Core.APICall();

                // The two endpoints take their arguments in different orders: timestamp comes
                // first for favourites and last for the user feed.
                if (tab_position == 6)
                { 
                    feedCollection = await apicall.GetMoreFeedsFavorites(timestamp, session_id, user_id);
                }
                else
                {
                    feedCollection = await apicall.GetMoreListFeedByUser(session_id, user_id, timestamp);
                }

                // An empty page appends nothing and skips the refresh.
                if (feedCollection.data.Count > 0) {
                    foreach (DataFeed obj in feedCollection.data)
                    {
                        tabFeedAdapter.mFeed.data.Add(obj);
                    }
                    // The whole list is redrawn after the page is appended.
                    tabFeedAdapter.NotifyDataSetChanged();
                }
            }
            catch(Exception ex)
            {
                // A failed load is logged, and the flag below is reset, so a later scroll can
                // load again.
                Console.WriteLine(ex.ToString());
            }
            // Reached after success and after a caught failure alike, so loading is never left
            // blocked.
            isbusy = false;

            // On failure the field keeps its earlier value, so the previous collection is
            // returned.
            return feedCollection;
        }

        /// <summary>
        /// Switches the manga tab to status option (1–5), fetching that list from the API the first
        /// time and reusing the cached result afterwards.
        /// </summary>
        public async Task<Manga> UpdateManga(string session_id, string user_id, int option)
        {
            Elmerel.Core.APICall apicall;

            apicall = new Elmerel.Core.APICall();
            // Example: the first call with option 4 fetches list "4" and stores it in mangaOnHold;
            // a later call with 4 reuses it with no network call. Any other option leaves
            // mangaCollections as it was.
            switch (option)
            {
                case 1:
                    if (mangaWatching == null)
                    {
                        mangaCollections = await apicall.GetListManga(session_id, user_id, option.ToString());
                        mangaWatching = mangaCollections;
                    } 
                    else
                    {
                        mangaCollections = mangaWatching;
                    }
                    break;
                case 2:
                    if (mangaCompleted == null)
                    {
                        mangaCollections = await apicall.GetListManga(session_id, user_id, option.ToString());
                        mangaCompleted = mangaCollections;
                    }
                    else
                    {
                        mangaCollections = mangaCompleted;
                    }
                    break;
                case 3:
                    if (mangaPlanToWatch == null)
                    {
                        mangaCollections = await apicall.GetListManga(session_id, user_id, option.ToString());
                        mangaPlanToWatch = mangaCollections;
                    }
                    else
                    {
                        mangaCollections = mangaPlanToWatch;
                    }
                    break;
                case 4:
                    if (mangaOnHold == null)
                    {
                        mangaCollections = await apicall.GetListManga(session_id, user_id, option.ToString());
                        mangaOnHold = mangaCollections;
                    }
                    else
                    {
                        mangaCollections = mangaOnHold;
                    }
                    break;
                case 5:
                    if (mangaDropped == null)
                    {
                        mangaCollections = await apicall.GetListManga(session_id, user_id, option.ToString());
                        mangaDropped = mangaCollections;
                    }
                    else
                    {
                        mangaCollections = mangaDropped;
                    }
                    break;
            }

            // The list holds only this status's items, even when a load for another status ended
            // after the tap cleared it.
            tabMangaAdapter.mangas.data.Clear();
            if (mangaCollections.data.Count > 0)
            {
                foreach (MangaDetail obj in mangaCollections.data)
                {
                    tabMangaAdapter.mangas.data.Add(obj);
                }
            }
            tabMangaAdapter.NotifyDataSetChanged();

            // Returns the collection now shown, which is also the cached object for that status.
            return mangaCollections;
        }

        /// <summary>
        /// Anime counterpart of UpdateManga, using GetListAnime and the anime cache fields.
        /// </summary>
        public async Task<Manga> UpdateAnime(string session_id, string user_id, int option)
        {
            Elmerel.Core.APICall apicall;

            apicall = new Elmerel.Core.APICall();
            switch (option)
            {
                case 1:
                    if (animeWatching == null)
                    {
                        animeCollections = await apicall.GetListAnime(session_id, user_id, option.ToString());
                        animeWatching = animeCollections;
                    }
                    else
                    {
                        animeCollections = animeWatching;
                    }
                    break;
                case 2:
                    if (animeCompleted == null)
                    {
                        animeCollections = await apicall.GetListAnime(session_id, user_id, option.ToString());
                        animeCompleted = animeCollections;
                    }
                    else
                    {
                        animeCollections = animeCompleted;
                    }
                    break;
                case 3:
                    // Status 3 is fetched from the API on every call, unlike the other statuses.
                    animeCollections = await apicall.GetListAnime(session_id, user_id, option.ToString());
                    animePlanToWatch = animeCollections;
                    break;
                case 4:
                    if (animeOnHold == null)
                    {
                        animeCollections = await apicall.GetListAnime(session_id, user_id, option.ToString());
                        animeOnHold = animeCollections;
                    }
                    else
                    {
                        animeCollections = animeOnHold;
                    }
                    break;
                case 5:
                    if (animeDropped == null)
                    {
                        animeCollections = await apicall.GetListAnime(session_id, user_id, option.ToString());
                        animeDropped = animeCollections;
                    }
                    else
                    {
                        animeCollections = animeDropped;
                    }
                    break;
            }

            // Empties the adapter's list before copying, as UpdateManga does, so the list holds
            // only this status's items.
            tabAnimeAdapter.mangas.data.Clear();
            if (animeCollections.data.Count > 0)
            {
                foreach (MangaDetail obj in animeCollections.data)
                {
                    tabAnimeAdapter.mangas.data.Add(obj);
                }
            }
            tabAnimeAdapter.NotifyDataSetChanged();

            return animeCollections;
        }

        /// <summary>
        /// Placeholder list used when OnCreateView decides the profile content is not to be shown.
        /// </summary>
        private async void RecyclerViewPrivateProfile(RecyclerView recyclerView)
        {

            recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
            PrivateUserAdapter privateUserAdapter = new PrivateUserAdapter();
            recyclerView.SetAdapter(privateUserAdapter);
        }

        /// <summary>
        /// Public to read but written only by GetMoreFeed; both feed tabs' scroll handlers check it
        /// before starting a load.
        /// </summary>
        public bool isbusy { get; private set; }
    }
}
