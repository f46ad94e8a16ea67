/*
 * Holds cached references to one list row's title, image, type label, options button and info
 * container, and wires two click handlers when the holder is built. Each tap on the options button
 * builds and shows a new popup menu, and a chosen item is only written to the console. A tap on
 * the container opens the detail screen for the series in the shared list state at the holder's
 * current position.
 */
using System;

using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Elmerel.Core;
using Square.Picasso;
using Android.Content;

namespace Elmerel
{
	public class MangaAnimeListAdapterViewHolder_ : RecyclerView.ViewHolder
	{
		public TextView txtTitle { get; private set; }
		public ImageView imgSerie { get; private set; }
		public TextView txtType { get; private set; }
		public Button btnPopupMoreOption { get; private set; }
		public LinearLayout container { get; private set; }

		public MangaAnimeListAdapterViewHolder_(View itemView, Action<int> listener, MangaAnimeState _mangaAnimeList, string sectioName) : base(itemView)
		{
			// Locate and cache view references:
			txtTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
			imgSerie = itemView.FindViewById<ImageView>(Resource.Id.imgSerie);
			txtType = itemView.FindViewById<TextView>(Resource.Id.txtType);
			btnPopupMoreOption = itemView.FindViewById<Button>(Resource.Id.btnPopupMoreOption);
			container = itemView.FindViewById<LinearLayout>(Resource.Id.containerItemInfo);

			btnPopupMoreOption.Click += (object sender, EventArgs e) => {
				var menu = new Android.Support.V7.Widget.PopupMenu(btnPopupMoreOption.Context, btnPopupMoreOption);
				menu.Inflate(Resource.Menu.popup_list);
				menu.MenuItemClick += (s1, arg1) =>
				{
					Console.WriteLine("{0} selected", arg1.Item.TitleFormatted);
				};
				menu.Show();
			};

			container.Click += (object sender, EventArgs e) => {
				var intent = new Intent(container.Context, typeof(MangaAnimeDetail));
				// Position is read when the tap happens, not when the holder is built, so a
				// recycled holder opens the series it shows now; the list state must still be in
				// the adapter's order at that moment.
				intent.PutExtra("serie_id", _mangaAnimeList.data[Position].series_id);
				intent.PutExtra("section_name", sectioName);
				container.Context.StartActivity(intent);	
			};
		}
	}
}
