/*
 * Lists the series the user can subscribe to while registering, showing each one's image and title
 * with a checkbox. The checked state lives in the static RegisterSequenceFragment.chsMangaAnime
 * array. The row holder's tap handler writes it, and it is read back here on each bind, so choices
 * survive scrolling and view recycling.
 */
using System;

using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using Square.Picasso;
using Elmerel.Core;


namespace Elmerel
{
	public class RegisterMangaAnimeFavoriteAdapter : RecyclerView.Adapter 
	{
		
		public  MangaAnimeState mangaAnimefavorite;
		string session_id;
		public int[] chs;
		APICall api = new APICall ();

		public RegisterMangaAnimeFavoriteAdapter (MangaAnimeState _mangaAnimefavorite, string _session_id)
		{
			mangaAnimefavorite = _mangaAnimefavorite;
			session_id = _session_id;
			// chs is sized once at construction, one slot per series, all starting at 0; the
			// holder sets a slot to 1 or 0 on each tap.
			chs = new int[mangaAnimefavorite.data.Count];

		}

		public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From (parent.Context).Inflate (Resource.Layout.RegisterMangaAnimeFavoritesItemList, parent, false);
			RegisterMangaAnimeFavoriteViewHolder_ vh = new RegisterMangaAnimeFavoriteViewHolder_ (itemView, OnClick, mangaAnimefavorite, session_id, this);
			return vh;
		}

		public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
		{
			RegisterMangaAnimeFavoriteViewHolder_ vh = holder as RegisterMangaAnimeFavoriteViewHolder_;
			Picasso.With (vh.image.Context).Load (mangaAnimefavorite.data[position].profile_image).Placeholder(Resource.Drawable.imageelmerel).Into (vh.image);
			vh.title.Text = mangaAnimefavorite.data[position].series_title;
			// Checked is set in both branches so a reused row does not carry over the tick of the
			// series it showed before.
			if(RegisterSequenceFragment.chsMangaAnime[position] == 1)
			{
				vh.checkbox.Checked = true;
			}else{
				vh.checkbox.Checked = false;
			}
		}

		public override int ItemCount {
			get { return mangaAnimefavorite.data.Count; }
		}

		void OnClick (int position)
		{
		}
	}
}
