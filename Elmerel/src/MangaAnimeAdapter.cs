/*
 * Builds the RecyclerView rows for manga and anime series lists and routes taps on them to the
 * MangaAnimeDetail activity. The activity is opened with the row's series id and section name.
 * TabMangaAnimeAdapter inflates each row, hands every MangaViewHolder the same Manga list, and
 * fills the row's cover, title, score, progress and status from that list. The alphabetical holder
 * adds a popup menu whose subscribe entry is set from a detail API call before the menu is shown.
 * Click handlers are attached once, when a holder is created, and look up the row index only when
 * they fire, so recycled holders follow their current data.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Graphics;
using Elmerel.Core;
using Square.Picasso;

namespace Elmerel
{
    /// <summary>
    /// Row holder for the alphabetical tab: the image and the row both open the detail screen, and
    /// the button opens the options popup.
    /// </summary>
    public class MangaAnimeTabAlphabeticalViewHolder_ : RecyclerView.ViewHolder
    {
        public ImageView imgSerie { get; private set; }
        public TextView title { get; private set; }
        public LinearLayout container { get; private set; }
        public Button btnPopupMoreOption { get; private set; }

        /// <summary>
        /// The handlers read base.Position when they fire, not now, so a recycled holder opens the
        /// series currently bound to it rather than the one it first showed.
        /// </summary>
        public MangaAnimeTabAlphabeticalViewHolder_(View itemView, Action<int> listener , MangaAnimeAlphabet alphabet, string section)
            : base(itemView)
        {
            imgSerie = itemView.FindViewById<ImageView>(Resource.Id.imgSerie);
            title = itemView.FindViewById<TextView>(Resource.Id.title);
            container = itemView.FindViewById<LinearLayout>(Resource.Id.container);
            btnPopupMoreOption = itemView.FindViewById<Button>(Resource.Id.btnPopupMoreOption);

            imgSerie.Click += (sender, e) => 
            {
                
                Intent intent = new Intent(imgSerie.Context, typeof(MangaAnimeDetail));
                intent.PutExtra("serie_id", alphabet.data[base.Position].series_id);
                intent.PutExtra("section_name", section);
                imgSerie.Context.StartActivity(intent);
            };

            // Tapping the row does the same thing as tapping the image, with the same two extras.
            container.Click += (sender, e) => 
            {
                Intent intent = new Intent(imgSerie.Context, typeof(MangaAnimeDetail));
                intent.PutExtra("serie_id", alphabet.data[base.Position].series_id);
                intent.PutExtra("section_name", section);
                imgSerie.Context.StartActivity(intent);
            };

            btnPopupMoreOption.Click += (sender, e) => 
            {
                PopUpMenu(btnPopupMoreOption, alphabet.data[base.Position].series_id, section);
            };
        }

        /// <summary>
        /// The menu is inflated first, but it is shown only after the detail request finishes,
        /// because the subscription state decides the title of one entry.
        /// </summary>
        private async void PopUpMenu(Button btn, string serie_id, string section_name)
        {
            Configuration conf = new Configuration();
            List<string> userLogin = conf.GetUserLogin();
            string session_id = string.Empty;
            string user_id = string.Empty;

            // The stored login list keeps the session id at index 2 and the user id at index 3;
            // when the list is empty, both values stay empty strings and are still sent to the
            // API.
            if (userLogin.Count > 0)
            {
                session_id = userLogin[2];
                user_id = userLogin[3];
            }
            APICall api = new APICall();
            Android.Support.V7.Widget.PopupMenu popup = new Android.Support.V7.Widget.PopupMenu(btn.Context, btn);
            popup.Inflate(Resource.Menu.MangaAnimeMoreOptionsPopupMainMenu);
            popup.Menu.FindItem(Resource.Id.menu_watching_status_delete).SetVisible(false);
            // The section name is lower-cased for every API call in this popup.
            MangaAnimeInfo serieDetail = await api.GetMangaAnimeDetailInfo(session_id, serie_id, section_name.ToLower());
            // A single menu entry serves both actions: its title is set here, and the click
            // handler below chooses its branch by matching that title.
            if (serieDetail.mangaAnimeInfoDetail.subscribed)
            {
                popup.Menu.FindItem(Resource.Id.menu_watching_status_subscr).SetTitle(Resource.String.popup_menu_option_unsubscribe);
            }
            else
            {
                popup.Menu.FindItem(Resource.Id.menu_watching_status_subscr).SetTitle(Resource.String.popup_menu_option_subscribe);
            }

            popup.MenuItemClick += async (s1, arg1) =>
            {
                // Branches match on the item's displayed title against resource strings, so a
                // subscribed series, whose entry reads unsubscribe, takes the third branch.
                if ((arg1.Item.TitleFormatted.ToString() == btn.Context.GetString(Resource.String.popup_menu_option_add_to_list)))
                {
                    new Utilities().PopUpAddToList(btn.Context, serieDetail.mangaAnimeInfoDetail.episode_count, user_id, session_id, serieDetail.mangaAnimeInfoDetail.series_id, serieDetail.mangaAnimeInfoDetail.user_list_info, section_name);
                }
                else if ((arg1.Item.TitleFormatted.ToString() == btn.Context.GetString(Resource.String.popup_menu_option_subscribe)))
                {
                    GeneralStatus status = await api.SerieSuscribe(session_id, section_name.ToLower(), serieDetail.mangaAnimeInfoDetail.series_id);
                    // The success toast appears only on this exact server message; any other reply
                    // shows nothing.
                    if (status.status.Message == "You are now subscribed to this series")
                    {
                        Toast.MakeText(btn.Context, btn.Context.GetString(Resource.String.message_success_subscribe), ToastLength.Long).Show();
                    }
                }
                else if ((arg1.Item.TitleFormatted.ToString() == btn.Context.GetString(Resource.String.popup_menu_option_unsubscribe)))
                {
                    GeneralStatus status = await api.SerieUnsuscribe(session_id, section_name.ToLower(), serieDetail.mangaAnimeInfoDetail.series_id);

                    // This message must match exactly, including its trailing period, or no toast
                    // is shown.
                    if (status.status.Message ==  "You are no longer subscribed to this series.")
                    {
                        Toast.MakeText(btn.Context, btn.Context.GetString(Resource.String.message_success_unsubscribe), ToastLength.Long).Show();
                    }
                }
            };

            popup.Show();
        }
    }

    /// <summary>
    /// Binds a Manga's data list to tab rows, one row per entry.
    /// </summary>
    public class TabMangaAnimeAdapter : RecyclerView.Adapter
    {
        public Manga mangas;
        public APICall api;
        public string session_id, section;
        public Context context;
        public event EventHandler<int> ItemClick;

        /// <summary>
        /// The context is not set here; OnCreateViewHolder fills it from the parent, and
        /// OnBindViewHolder needs it for Picasso.
        /// </summary>
        public TabMangaAnimeAdapter(Manga m, string _session_id, string _section)
        {
            mangas = m;
            api = new APICall();
            session_id = _session_id;
            section = _section;
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.tab_manga_row_item, parent, false);
            context = parent.Context;

            // The holder gets the same Manga instance, so its click handler indexes the list this
            // adapter binds.
            MangaViewHolder vh = new MangaViewHolder(itemView, OnClick, session_id, mangas, parent.Context,section);
            return vh;
        }

       

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            MangaViewHolder vh = holder as MangaViewHolder;
            // With no image URL, the drawable is cleared so a recycled row does not keep the
            // previous series' cover.
            if (!string.IsNullOrEmpty(mangas.data[position].Image))
            {
                Square.Picasso.Picasso.With(context).Load(mangas.data[position].Image).Into(vh.Image);
            }
            else
                vh.Image.SetImageDrawable(null);
            
            vh.MangaName.Text = mangas.data[position].Main_title;
            vh.ValueRate.Text = mangas.data[position].Score;
            // Progress is shown as watched over total, e.g. 3 watched of 12 episodes gives "3/12".
            vh.ValueEpisode.Text = mangas.data[position].Episodes_watched + @"/" + mangas.data[position].Episode_count;
            vh.valueStatus.Text = mangas.data[position].status_string;
        }

        public override int ItemCount
        {
            get { return mangas.data.Count; }
        }

        void OnClick(int position)
        {
            
        }
    }

    /// <summary>
    /// Row holder for the tab list; tapping the row opens that series' detail screen.
    /// </summary>
    public class MangaViewHolder : RecyclerView.ViewHolder
    {
        public TextView MangaName { get; private set; }
        public ImageView Image { get; private set; }
        public TextView ValueRate { get; private set; }
        public TextView ValueEpisode { get; private set; }
        public TextView valueStatus { get; private set; }
        public  LinearLayout container { get; private set; }

        public MangaViewHolder(View itemView, Action<int> listener, string seccionId, Manga listManga, Context context, string section)
            : base(itemView)
        {

            APICall api = new APICall();
            MangaName = itemView.FindViewById<TextView>(Resource.Id.name);
            Image = itemView.FindViewById<ImageView>(Resource.Id.image);
            ValueRate = itemView.FindViewById<TextView>(Resource.Id.rate);
            ValueEpisode = itemView.FindViewById<TextView>(Resource.Id.episodeValue);
            valueStatus = itemView.FindViewById<TextView>(Resource.Id.valueStatus);
            container = itemView.FindViewById<LinearLayout>(Resource.Id.container);

            container.Click += (sender, e) => 
            {
                Intent intent = new Intent(container.Context, typeof(MangaAnimeDetail));
                // The series id is read from the shared list at tap time, using the holder's
                // current position.
                intent.PutExtra("serie_id", listManga.data[base.Position].Series_id);
                intent.PutExtra("section_name", section);
                container.Context.StartActivity(intent);
            };
        }
    }
}
