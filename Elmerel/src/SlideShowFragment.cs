/*
 * One slideshow page: shows a series' image and title and, when the image is tapped, opens
 * MangaAnimeDetail with the series id and section.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Elmerel.Core;
using Square.Picasso;

namespace Elmerel
{
	/// <summary>
	/// One page of the trending slideshow: a series' image and title; a tap opens the series.
	/// </summary>
	public class SlideShowFragment : Android.App.Fragment
	{
		/// <summary>
		/// Set at construction and read both in OnCreateView and in the tap handler.
		/// </summary>
		MangaAnimeStateDetail serie;
		string section;

		public SlideShowFragment(MangaAnimeStateDetail serie, string section)
		{
			this.serie = serie;
			this.section = section;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.SlideShowItem, container, false);
			ImageView image = view.FindViewById<ImageView>(Resource.Id.imgSlide);
			Picasso.With(Activity).Load(serie.profile_image).Into(image);
			view.FindViewById<TextView>(Resource.Id.txtSlideTitle).Text = serie.series_title;
			image.Click += delegate
			{
				Intent intent = new Intent(Activity, typeof(MangaAnimeDetail));
				// These are the extra keys MangaAnimeDetail reads; it lower-cases section_name, so
				// any case works.
				intent.PutExtra("serie_id", serie.series_id);
				intent.PutExtra("section_name", section);
				StartActivity(intent);
			};
			return view;
		}
	}
}
