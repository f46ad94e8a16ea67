/*
 * Binds one card of a manga/anime tab that holds four blocks of series: two new entries, three
 * currently out, three upcoming and five top entries. The constructor looks up each view by
 * resource id and wires click handlers that read series ids from the four MangaAnimeState objects
 * passed in, so those objects stay shared with the handlers for the holder's lifetime. Tapping a
 * row opens MangaAnimeDetail with the series id and section name. A View All button opens
 * MangaAnimeListAllActivity with filter extras. A popup button runs PopUpMenu, which fetches the
 * series detail through the shared APICall before offering log, subscribe or unsubscribe actions.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.Res;

using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Elmerel.Core;
using Square.Picasso;
using static Android.Support.V7.Widget.PopupMenu;
using Android.Gms.Common.Apis;
namespace Elmerel
{
    public class MangaAnimeTabNewViewHolder_: RecyclerView.ViewHolder
    {
        /// <summary>
        /// Single API client reused by every PopUpMenu call on this holder, both for the detail
        /// fetch that sets the menu title and for the subscribe and unsubscribe requests made from
        /// that menu.
        /// </summary>
        APICall api = new APICall();
        #region Section 1
        /// <summary>
        /// Views of the new-this-week block; it has two entries, so its handlers read indexes 0 and
        /// 1 of newThisWeek.data.
        /// </summary>
        public LinearLayout ContainerNewThisWeek { get; set; }
        public Button btnViewAllNew { get; private set; }
        public ImageView imageMangaAnimeNew1 { get; private set; }
        public TextView txtMangaAnimeNameNewTitle1 { get; private set; }
        public TextView txtMangaAnimeNameNewType1 { get; private set; }
        public TextView txtMangaAnimeNameNewGender1 { get; private set; }
        public TextView txtMangaAnimeNameNewDate1 { get; private set; }
        public ImageView AnimeNameNewBgTransparent1 { get; private set; }
        public TextView lblTypeColorAnimeNameNew1 { get; private set; }
        public LinearLayout ContainerAnimeMangaNew1 { get; private set; }
        public Button btnPopUpMangaAnimeNew1 { get; private set; }

        /// <summary>
        /// Second new entry, mirroring the first; its container and popup button read
        /// newThisWeek.data[1].
        /// </summary>
        public ImageView imageMangaAnimeNew2 { get; private set; }
        public TextView txtMangaAnimeNameNewTitle2 { get; private set; }
        public TextView txtMangaAnimeNameNewType2 { get; private set; }
        public TextView txtMangaAnimeNameNewGender2 { get; private set; }
        public TextView txtMangaAnimeNameNewDate2 { get; private set; }
        public ImageView AnimeNameNewBgTransparent2 { get; private set; }
        public TextView lblTypeColorAnimeNameNew2 { get; private set; }
        public LinearLayout ContainerAnimeMangaNew2 { get; private set; }
        public Button btnPopUpMangaAnimeNew2 { get; private set; }
        #endregion
        #region Section 2
        //Section
        public Button btnViewAllCurrentlyOut { get; private set; }
        //First Anime or Manga
        public LinearLayout containerCurrently1 { get; private set; }
        /// <summary>
        /// Currently-out block of three rows; each row's container click reads currentlyoOut.data
        /// at the row's zero-based index, so row 1 uses index 0.
        /// </summary>
        public ImageView imageAnimeMangaCurrentlyOut1 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutTitle1 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutTime1 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutType1 { get; private set; }
        //Secound
        public LinearLayout containerCurrently2 { get; private set; }
        public ImageView imageAnimeMangaCurrentlyOut2 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutTitle2 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutTime2 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutType2 { get; private set; }
        //Third
        public LinearLayout containerCurrently3 { get; private set; }
        public ImageView imageAnimeMangaCurrentlyOut3 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutTitle3 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutTime3 { get; private set; }
        public TextView txtMangaAnimeCurrentlyOutType3 { get; private set; }

        #endregion
        #region Section 3
        //Section
        public Button btnViewAllUpcomming { get; private set; }
        //First Anime or Manga
        public LinearLayout upcommingContainer1 { get; private set; }
        /// <summary>
        /// Upcoming block of three rows, indexed the same way as the currently-out rows.
        /// </summary>
        public ImageView imageAnimeMangaUpcomming1 { get; private set; }
        public TextView txtMangaAnimeUpcommingTitle1 { get; private set; }
        public TextView txtMangaAnimeUpcommingType1 { get; private set; }
        public TextView txtMangaAnimeUpcommingTime1 { get; private set; }
        //Secound
        public LinearLayout upcommingContainer2 { get; private set; }
        public ImageView imageAnimeMangaUpcomming2 { get; private set; }
        public TextView txtMangaAnimeUpcommingTitle2 { get; private set; }
        public TextView txtMangaAnimeUpcommingType2 { get; private set; }
        public TextView txtMangaAnimeUpcommingTime2 { get; private set; }
        //Third
        public LinearLayout upcommingContainer3 { get; private set; }
        public ImageView imageAnimeMangaUpcomming3 { get; private set; }
        public TextView txtMangaAnimeUpcommingTitle3 { get; private set; }
        public TextView txtMangaAnimeUpcommingType3 { get; private set; }
        public TextView txtMangaAnimeUpcommingTime3 { get; private set; }
        #endregion
        #region Section 4
        //Section
        public Button btnViewAllTopMangaAnime { get; private set; }
        /// <summary>
        /// Heading of the top block; the constructor appends the lowercased section name to
        /// whatever text the layout gave it.
        /// </summary>
        public TextView txtTopMangaAnime { get; private set; }
        //First Anime or Manga
        public LinearLayout TopContainer1 { get; private set; }
        /// <summary>
        /// Top block of five rows, each with a container that opens the detail screen and a popup
        /// button; both read popular.data at the row number minus one.
        /// </summary>
        public ImageView imageTopMangaAnime1 { get; private set; }
        public TextView txtTopMangaAnime1 { get; private set; }
        public TextView txtTopMangaAnimeType1 {get; private set;}
        public Button btnPopupTopMangaAnime1 {get; private set;}
        //Second
        public LinearLayout TopContainer2 { get; private set; }
        public ImageView imageTopMangaAnime2 { get; private set; }
        public TextView txtTopMangaAnime2 { get; private set; }
        public TextView txtTopMangaAnimeType2 { get; private set; }
        public Button btnPopupTopMangaAnime2 { get; private set; }
        //Third
        public LinearLayout TopContainer3 { get; private set; }
        public ImageView imageTopMangaAnime3 { get; private set; }
        public TextView txtTopMangaAnime3 { get; private set; }
        public TextView txtTopMangaAnimeType3 { get; private set; }
        public Button btnPopupTopMangaAnime3 { get; private set; }
        //Fourth
        public LinearLayout TopContainer4 { get; private set; }
        public ImageView imageTopMangaAnime4 { get; private set; }
        public TextView txtTopMangaAnime4 { get; private set; }
        public TextView txtTopMangaAnimeType4 { get; private set; }
        public Button btnPopupTopMangaAnime4 { get; private set; }
        //Fifth
        public LinearLayout TopContainer5 { get; private set; }
        public ImageView imageTopMangaAnime5 { get; private set; }
        public TextView txtTopMangaAnime5 { get; private set; }
        public TextView txtTopMangaAnimeType5 { get; private set; }
        public Button btnPopupTopMangaAnime5 { get; private set; }
        #endregion
        /// <summary>
        /// itemView is the inflated card, and sectionName names the tab and is lowercased for list
        /// extras and API calls. The four states supply series ids to click handlers. The lambdas
        /// capture the state objects themselves, so an id is read from data only when a tap
        /// happens, and each state must hold an entry at every index its handlers use by then.
        /// </summary>
        public MangaAnimeTabNewViewHolder_(View itemView, Action<int> listener,string sectionName, MangaAnimeState currentlyoOut, MangaAnimeState newThisWeek, MangaAnimeState upcoming, MangaAnimeState popular) : base(itemView)
        {

            #region Section 1

            // Each lookup expects its id to exist in the card layout, because the handlers
            // attached below dereference the returned views without a null check.
            ContainerNewThisWeek = itemView.FindViewById<LinearLayout>(Resource.Id.containerNewSerie);
            imageMangaAnimeNew1 = itemView.FindViewById<ImageView>(Resource.Id.imageNewAnimeManga1);
            txtMangaAnimeNameNewTitle1 = itemView.FindViewById<TextView>(Resource.Id.txtNameNewsAnimeManga1);
            txtMangaAnimeNameNewType1 = itemView.FindViewById<TextView>(Resource.Id.txtNameNewsType1);
            txtMangaAnimeNameNewGender1 = itemView.FindViewById<TextView>(Resource.Id.txtNameNewsGender1);
            txtMangaAnimeNameNewDate1 = itemView.FindViewById<TextView>(Resource.Id.txtNameNewsDate1);
            AnimeNameNewBgTransparent1 = itemView.FindViewById<ImageView>(Resource.Id.AnimeNameNewsBgTransparent1);
            lblTypeColorAnimeNameNew1 = itemView.FindViewById<TextView>(Resource.Id.typeAnimeNameNews1);
            ContainerAnimeMangaNew1 = itemView.FindViewById<LinearLayout>(Resource.Id.AnimeMangaNew1);
            btnPopUpMangaAnimeNew1 = itemView.FindViewById<Button>(Resource.Id.btnPopupNew1);
            // This block's View All handler is attached near the end of the constructor, with
            // option state and type newthisweek.
            btnViewAllNew = itemView.FindViewById<Button>(Resource.Id.btnViewAllTabNew);

            imageMangaAnimeNew2 = itemView.FindViewById<ImageView>(Resource.Id.imageNewAnimeManga2);
            txtMangaAnimeNameNewTitle2 = itemView.FindViewById<TextView>(Resource.Id.txtNameNewsAnimeManga2);
            txtMangaAnimeNameNewType2 = itemView.FindViewById<TextView>(Resource.Id.txtNameNewsType2);
            txtMangaAnimeNameNewGender2 = itemView.FindViewById<TextView>(Resource.Id.txtNameNewsGender2);
            txtMangaAnimeNameNewDate2 = itemView.FindViewById<TextView>(Resource.Id.txtNameNewsDate2);
            AnimeNameNewBgTransparent2 = itemView.FindViewById<ImageView>(Resource.Id.AnimeNameNewsBgTransparent2);
            lblTypeColorAnimeNameNew2 = itemView.FindViewById<TextView>(Resource.Id.typeAnimeNameNews2);
            ContainerAnimeMangaNew2 = itemView.FindViewById<LinearLayout>(Resource.Id.AnimeMangaNew2);
            btnPopUpMangaAnimeNew2 = itemView.FindViewById<Button>(Resource.Id.btnPopupNew2);

            // Each popup button passes itself as the anchor so the menu opens beside it; entry 1
            // maps to data[0] and entry 2 to data[1].
            btnPopUpMangaAnimeNew1.Click += (a, c) =>
            {
                PopUpMenu(btnPopUpMangaAnimeNew1,newThisWeek.data[0].series_id,sectionName);
            };
            btnPopUpMangaAnimeNew2.Click += (a, c) =>
            {
                PopUpMenu(btnPopUpMangaAnimeNew2,newThisWeek.data[1].series_id,sectionName);
            };
            #endregion
            #region Section 2
            btnViewAllCurrentlyOut = itemView.FindViewById<Button>(Resource.Id.btnViewAllTabCurrently);
            containerCurrently1 = itemView.FindViewById<LinearLayout>(Resource.Id.currentlyoutContainer1);
            imageAnimeMangaCurrentlyOut1 = itemView.FindViewById<ImageView>(Resource.Id.imageAnimeMangaCurrentlyOut1);
            txtMangaAnimeCurrentlyOutTitle1 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutTitle1);
            txtMangaAnimeCurrentlyOutTime1 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutTime1);
            txtMangaAnimeCurrentlyOutType1 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutType1);

            containerCurrently2 = itemView.FindViewById<LinearLayout>(Resource.Id.currentlyoutContainer2);
            imageAnimeMangaCurrentlyOut2 = itemView.FindViewById<ImageView>(Resource.Id.imageAnimeMangaCurrentlyOut2);
            txtMangaAnimeCurrentlyOutTitle2 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutTitle2);
            txtMangaAnimeCurrentlyOutTime2 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutTime2);
            txtMangaAnimeCurrentlyOutType2 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutType2);
            containerCurrently3 = itemView.FindViewById<LinearLayout>(Resource.Id.currentlyoutContainer3);
            imageAnimeMangaCurrentlyOut3 = itemView.FindViewById<ImageView>(Resource.Id.imageAnimeMangaCurrentlyOut3);
            txtMangaAnimeCurrentlyOutTitle3 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutTitle3);
            txtMangaAnimeCurrentlyOutTime3 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutTime3);
            txtMangaAnimeCurrentlyOutType3 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeCurrentlyOutType3);

            // Opens the full list filtered by state currentlyout. The section extra is lowercased,
            // and the title joins the recentlyTitle string and the lowercased section with a
            // space, so sectionName Manga gives a title ending in " manga".
            btnViewAllCurrentlyOut.Click += (sender, e) => {
                var j = new Intent(btnViewAllCurrentlyOut.Context, typeof(MangaAnimeListAllActivity));
                j.PutExtra("option", "state");
                j.PutExtra("type", "currentlyout");
                j.PutExtra("section", sectionName.ToLower());
                j.PutExtra("title", btnViewAllCurrentlyOut.Context.GetString(Resource.String.recentlyTitle) + " " + sectionName.ToLower());
                btnViewAllCurrentlyOut.Context.StartActivity(j);
            };
            // The three rows map to currentlyoOut.data[0], [1] and [2]. SerieDetail sends
            // sectionName unchanged, unlike the lowercased list extras.
            containerCurrently1.Click+= (sender,e) => {
                SerieDetail(containerCurrently1, currentlyoOut.data[0].series_id, sectionName);
            };
            containerCurrently2.Click+= (sender,e) => {
                SerieDetail(containerCurrently2, currentlyoOut.data[1].series_id, sectionName);
            };
            containerCurrently3.Click+= (sender,e) => {
                SerieDetail(containerCurrently3, currentlyoOut.data[2].series_id, sectionName);
            };
            #endregion
            #region Section 3
            btnViewAllUpcomming= itemView.FindViewById<Button>(Resource.Id.btnViewAllTabUpcomming);
            upcommingContainer1 = itemView.FindViewById<LinearLayout>(Resource.Id.upcommingContainer1);
            imageAnimeMangaUpcomming1 = itemView.FindViewById<ImageView>(Resource.Id.imageAnimeMangaUpcomming1);
            txtMangaAnimeUpcommingTitle1 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingTitle1);
            txtMangaAnimeUpcommingType1 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingType1);
            txtMangaAnimeUpcommingTime1 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingTime1);

            upcommingContainer2 = itemView.FindViewById<LinearLayout>(Resource.Id.upcommingContainer2);
            imageAnimeMangaUpcomming2 = itemView.FindViewById<ImageView>(Resource.Id.imageAnimeMangaUpcomming2);
            txtMangaAnimeUpcommingTitle2 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingTitle2);
            txtMangaAnimeUpcommingType2 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingType2);
            txtMangaAnimeUpcommingTime2 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingTime2);

            upcommingContainer3 = itemView.FindViewById<LinearLayout>(Resource.Id.upcommingContainer3);
            imageAnimeMangaUpcomming3 = itemView.FindViewById<ImageView>(Resource.Id.imageAnimeMangaUpcomming3);
            txtMangaAnimeUpcommingTitle3 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingTitle3);
            txtMangaAnimeUpcommingType3 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingType3);
            txtMangaAnimeUpcommingTime3 = itemView.FindViewById<TextView>(Resource.Id.txtMangaAnimeUpcommingTime3);

            // Same list screen as the currently-out button, but with type upcoming and a title
            // built from the topSubTitle string plus the lowercased section.
            btnViewAllUpcomming.Click += (sender, e) => {
                var j = new Intent(btnViewAllUpcomming.Context, typeof(MangaAnimeListAllActivity));
                j.PutExtra("option", "state");
                j.PutExtra("type", "upcoming");
                j.PutExtra("section", sectionName.ToLower());
                j.PutExtra("title", btnViewAllUpcomming.Context.GetString(Resource.String.topSubTitle) + " " + sectionName.ToLower());
                btnViewAllUpcomming.Context.StartActivity(j);
            };
            // Row n opens the detail for upcoming.data[n-1]; for example, upcommingContainer3
            // reads index 2.
            upcommingContainer1.Click+= (sender,e) => {
                SerieDetail(upcommingContainer1, upcoming.data[0].series_id, sectionName);
            };
            upcommingContainer2.Click+= (sender,e) => {
                SerieDetail(upcommingContainer2, upcoming.data[1].series_id, sectionName);
            };
            upcommingContainer3.Click+= (sender,e) => {
                SerieDetail(upcommingContainer3, upcoming.data[2].series_id, sectionName);
            };
            #endregion
            #region Section 4
            btnViewAllTopMangaAnime = itemView.FindViewById<Button>(Resource.Id.btnViewAllTopMangaAnime);

            txtTopMangaAnime = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnime);
            // The heading gets the section name once, here, so a rebind does not add it again.
            txtTopMangaAnime.Text += " " + sectionName.ToLower();

            // Rows 1 to 5 of the top block each get a container, image, title, type and popup
            // button, looked up by matching numbered ids.
            TopContainer1 = itemView.FindViewById<LinearLayout>(Resource.Id.TopContainer1);
            imageTopMangaAnime1 = itemView.FindViewById<ImageView>(Resource.Id.imageTopMangaAnime1);
            txtTopMangaAnime1 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeTitle1);
            txtTopMangaAnimeType1 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeType1);
            btnPopupTopMangaAnime1 = itemView.FindViewById<Button>(Resource.Id.btnPopupTopMangaAnime1);

            TopContainer2 = itemView.FindViewById<LinearLayout>(Resource.Id.TopContainer2);
            imageTopMangaAnime2 = itemView.FindViewById<ImageView>(Resource.Id.imageTopMangaAnime2);
            txtTopMangaAnime2 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeTitle2);
            txtTopMangaAnimeType2 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeType2);
            btnPopupTopMangaAnime2 = itemView.FindViewById<Button>(Resource.Id.btnPopupTopMangaAnime2);

            TopContainer3 = itemView.FindViewById<LinearLayout>(Resource.Id.TopContainer3);
            imageTopMangaAnime3 = itemView.FindViewById<ImageView>(Resource.Id.imageTopMangaAnime3);
            txtTopMangaAnime3 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeTitle3);
            txtTopMangaAnimeType3 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeType3);
            btnPopupTopMangaAnime3 = itemView.FindViewById<Button>(Resource.Id.btnPopupTopMangaAnime3);

            TopContainer4 = itemView.FindViewById<LinearLayout>(Resource.Id.TopContainer4);
            imageTopMangaAnime4 = itemView.FindViewById<ImageView>(Resource.Id.imageTopMangaAnime4);
            txtTopMangaAnime4 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeTitle4);
            txtTopMangaAnimeType4 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeType4);
            btnPopupTopMangaAnime4 = itemView.FindViewById<Button>(Resource.Id.btnPopupTopMangaAnime4);

            TopContainer5 = itemView.FindViewById<LinearLayout>(Resource.Id.TopContainer5);
            imageTopMangaAnime5 = itemView.FindViewById<ImageView>(Resource.Id.imageTopMangaAnime5);
            txtTopMangaAnime5 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeTitle5);
            txtTopMangaAnimeType5 = itemView.FindViewById<TextView>(Resource.Id.txtTopMangaAnimeType5);
            btnPopupTopMangaAnime5 = itemView.FindViewById<Button>(Resource.Id.btnPopupTopMangaAnime5);

            // Popup button n passes popular.data[n-1].series_id, so tapping row 5 needs at least
            // five entries in popular.data.
            btnPopupTopMangaAnime1.Click += (a, c) =>
            {
                PopUpMenu(btnPopupTopMangaAnime1, popular.data[0].series_id, sectionName);
            };
            btnPopupTopMangaAnime2.Click += (a, c) =>
            {
                PopUpMenu(btnPopupTopMangaAnime2, popular.data[1].series_id, sectionName);
            };
            btnPopupTopMangaAnime3.Click += (a, c) =>
            {
                PopUpMenu(btnPopupTopMangaAnime3, popular.data[2].series_id, sectionName);
            };
            btnPopupTopMangaAnime4.Click += (a, c) =>
            {
                PopUpMenu(btnPopupTopMangaAnime4, popular.data[3].series_id, sectionName);
            };
            btnPopupTopMangaAnime5.Click += (a, c) =>
            {
                PopUpMenu(btnPopupTopMangaAnime5, popular.data[4].series_id, sectionName);
            };
            // The top list uses option order with type popular instead of a state filter. Its
            // title has a fixed prefix, so sectionName Anime gives "Top anime".
            btnViewAllTopMangaAnime.Click += (sender, e) => {
                var j = new Intent(btnViewAllUpcomming.Context, typeof(MangaAnimeListAllActivity));
                j.PutExtra("option", "order");
                j.PutExtra("type", "popular");
                j.PutExtra("section", sectionName.ToLower());
                j.PutExtra("title", "Top " + sectionName.ToLower());
                btnViewAllTopMangaAnime.Context.StartActivity(j);
            };
            // Opens the full list filtered by state newthisweek, with a title made of the newTitle
            // string plus the lowercased section.
            btnViewAllNew.Click += (sender, e) => {
                var j = new Intent(btnViewAllNew.Context, typeof(MangaAnimeListAllActivity));
                j.PutExtra("option", "state");
                j.PutExtra("type", "newthisweek");
                j.PutExtra("section", sectionName.ToLower());
                j.PutExtra("title", btnViewAllNew.Context.GetString(Resource.String.newTitle) + " " + sectionName.ToLower());
                btnViewAllNew.Context.StartActivity(j);
            };
            // New-block rows start MangaAnimeDetail inline with the same extras SerieDetail adds:
            // serie_id from newThisWeek.data[0], and section_name unchanged.
            ContainerAnimeMangaNew1.Click += (sender, e) => {
                var j = new Intent(ContainerAnimeMangaNew1.Context, typeof(MangaAnimeDetail));
                j.PutExtra("serie_id", newThisWeek.data[0].series_id);
                j.PutExtra("section_name",sectionName);
                ContainerAnimeMangaNew1.Context.StartActivity(j);
            };
            // The second new row does the same with newThisWeek.data[1].
            ContainerAnimeMangaNew2.Click += (sender, e) =>
            {
                var j = new Intent(ContainerAnimeMangaNew2.Context, typeof(MangaAnimeDetail));
                j.PutExtra("serie_id", newThisWeek.data[1].series_id);
                j.PutExtra("section_name", sectionName);
                ContainerAnimeMangaNew2.Context.StartActivity(j);
            };
            // Top rows go through the LinearLayout overload of SerieDetail, with row n reading
            // popular.data[n-1].
            TopContainer1.Click+= (sender,e) => {
                SerieDetail(TopContainer1, popular.data[0].series_id,sectionName);
            };
            TopContainer2.Click+= (sender,e) => {
                SerieDetail(TopContainer2, popular.data[1].series_id,sectionName);
            };
            TopContainer3.Click+= (sender,e) => {
                SerieDetail(TopContainer3, popular.data[2].series_id,sectionName);
            };
            TopContainer4.Click+= (sender,e) => {
                SerieDetail(TopContainer4, popular.data[3].series_id,sectionName);
            };
            TopContainer5.Click+= (sender,e) => {
                SerieDetail(TopContainer5, popular.data[4].series_id,sectionName);
            };
            #endregion
        }
        /// <summary>
        /// Builds and shows a popup anchored to btn for one series. It reads the stored login,
        /// inflates the menu, hides the remove item, then awaits the series detail so the subscribe
        /// item's title matches the current state. Being async void, it returns control to the
        /// click handler at the first await, and the menu appears only after the request completes.
        /// </summary>
        private async void PopUpMenu(Button btn,string serie_id, string section_name)
        {
            Configuration config = new Configuration();
            // The stored login is read by position: index 2 is used as the session id and index 3
            // as the user id. When the list is empty, both stay empty strings and the requests
            // below are still sent with them.
            List<string> userLogin = config.GetUserLogin();
            string session_id = string.Empty;
            string user_id = string.Empty;
            if(userLogin.Count > 0)
            {
                session_id = userLogin[2];
                user_id = userLogin[3];
            }
            // The full name selects the support-library PopupMenu, since both Android.Widget and
            // Android.Support.V7.Widget are imported and each declares a PopupMenu.
            Android.Support.V7.Widget.PopupMenu popUp = new Android.Support.V7.Widget.PopupMenu(btn.Context, btn);
            popUp.Inflate(Resource.Menu.PopUpTopAnimeManga);
            
            // The remove action is always hidden in this popup, whatever the series or login
            // state.
            popUp.Menu.FindItem(Resource.Id.popUpRemove).SetVisible(false);

            // section_name is lowercased for every API call in this method, while the detail
            // screen receives it as given.
            var serieDetail = await api.GetMangaAnimeDetailInfo(session_id, serie_id, section_name.ToLower());
            // The single item popUpLogAdd serves as subscribe or unsubscribe. When subscribed is
            // true it shows unsuscribeInfo, otherwise suscribeInfo. Because the click handler
            // picks its action by comparing titles, this choice decides which request a tap sends.
            if (serieDetail.mangaAnimeInfoDetail.subscribed)
            {
                popUp.Menu.FindItem(Resource.Id.popUpLogAdd).SetTitle(Resource.String.unsuscribeInfo);
            }
            else
            {
                popUp.Menu.FindItem(Resource.Id.popUpLogAdd).SetTitle(Resource.String.suscribeInfo);
            }
            
            // Items are told apart by their displayed title against localized strings rather than
            // by item id, so any title set here or in resources must stay equal to the string it
            // is compared with. For example, subscribed false sets suscribeInfo, and a tap on that
            // item matches the second branch and calls SerieSuscribe.
            popUp.MenuItemClick += async (s1, arg1) =>
            {
                if(arg1.Item.TitleFormatted.ToString() == btn.Context.GetString(Resource.String.logSerieInfo))
                {
                    // Logging passes the episode count, the ids, the series' current list info and
                    // the section to Utilities.PopUpAddToList. All of these come from the detail
                    // fetched when the menu was built and are not refetched on tap.
                    Utilities utilities = new Utilities();
                    utilities.PopUpAddToList(btn.Context, serieDetail.mangaAnimeInfoDetail.episode_count, user_id, session_id, serieDetail.mangaAnimeInfoDetail.series_id, serieDetail.mangaAnimeInfoDetail.user_list_info, section_name);
                }else if(arg1.Item.TitleFormatted.ToString() == btn.Context.GetString(Resource.String.suscribeInfo))
                {
                    // The series id sent is the one from the fetched detail rather than the
                    // serie_id argument.
                    var setSubscrb = await api.SerieSuscribe(session_id, section_name.ToLower(), serieDetail.mangaAnimeInfoDetail.series_id);
                    // A toast appears only when the returned message equals this exact text; any
                    // other message shows nothing.
                    if (setSubscrb.status.Message == "You are now subscribed to this series")
                    {
                        Toast.MakeText(btn.Context, btn.Context.GetString(Resource.String.suscribeFormatted), ToastLength.Long).Show();
                    }
                }else if(arg1.Item.TitleFormatted.ToString() == btn.Context.GetString(Resource.String.unsuscribeInfo)){
                    var setUnSubscrb = await api.SerieUnsuscribe(session_id, section_name.ToLower(), serieDetail.mangaAnimeInfoDetail.series_id);
                    // Unsubscribe success is likewise recognized by its exact message text, here
                    // including the final period.
                    if (setUnSubscrb.status.Message == "You are no longer subscribed to this series.")
                    {
                        Toast.MakeText(btn.Context, btn.Context.GetString(Resource.String.unsuscribeFormatted), ToastLength.Long).Show();
                    }
                }
                
            };
            // Show is reached only after the detail await, so a slow request delays the menu by
            // the same amount.
            popUp.Show();
        }
        /// <summary>
        /// Opens the detail screen for one series through the tapped view's context; section_name
        /// is passed as given, not lowercased.
        /// </summary>
        private void SerieDetail(LinearLayout btn,string serie_id,string sectionName)
        {
            var j = new Intent(btn.Context, typeof(MangaAnimeDetail));
            j.PutExtra("serie_id", serie_id);
            j.PutExtra("section_name", sectionName);
            btn.Context.StartActivity(j);
        }
        
        /// <summary>
        /// Same detail launch when the source view is an ImageView, with identical extras.
        /// </summary>
        private void SerieDetail(ImageView btn,string serie_id,string sectionName)
        {
            var j = new Intent(btn.Context, typeof(MangaAnimeDetail));
            j.PutExtra("serie_id", serie_id);
            j.PutExtra("section_name", sectionName);
            btn.Context.StartActivity(j);
        }
    }
}
