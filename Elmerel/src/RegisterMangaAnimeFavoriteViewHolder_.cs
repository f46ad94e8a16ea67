/*
 * Handles checkbox taps on a series row during registration: a tick subscribes the session to the
 * series and an untick unsubscribes it, both with the kind "anime". Each tap also updates the
 * adapter's chs slot, the shared chsMangaAnime slot and the validMangaAnime counter, so all three
 * agree for the row at its current position.
 */
using System;

using Android.Support.V7.Widget;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using Square.Picasso;
using Elmerel.Core;

namespace Elmerel
{
	public class RegisterMangaAnimeFavoriteViewHolder_ : RecyclerView.ViewHolder
	{
		public ImageView image { get; private set; }
		public TextView title { get; private set; }
		public CheckBox checkbox { get; private set; }
		APICall api = new APICall();

		public RegisterMangaAnimeFavoriteViewHolder_ (View itemView, Action<int> listener, MangaAnimeState mangaAnimeFavorite, string session_id, RegisterMangaAnimeFavoriteAdapter adapter) : base (itemView)
		{
			image = itemView.FindViewById<ImageView> (Resource.Id.imageListManage);
			checkbox = itemView.FindViewById<CheckBox>(Resource.Id.chkfavorite);
			title = itemView.FindViewById<TextView>(Resource.Id.titleManageList);
			checkbox.Click += (o, e) => {
				
				if(checkbox.Checked){
					adapter.chs[this.Position] = 1;
					// validMangaAnime counts ticked series, adding 1 here and subtracting 1 on
					// untick; ticking two rows and then unticking one leaves it one above where it
					// started.
					RegisterSequenceFragment.validMangaAnime++;
					RegisterSequenceFragment.chsMangaAnime[ this.Position]=1;
					api.SerieSuscribe(session_id, "anime", mangaAnimeFavorite.data[this.Position].series_id);
				}
				else{
					adapter.chs[this.Position] = 0;
					RegisterSequenceFragment.validMangaAnime--;
					RegisterSequenceFragment.chsMangaAnime[ this.Position]=0;
					api.SerieUnsuscribe(session_id, "anime", mangaAnimeFavorite.data[this.Position].series_id);
				}          
			
			};
		}
	}
}
