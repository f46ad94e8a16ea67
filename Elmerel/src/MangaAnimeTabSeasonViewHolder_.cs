/*
 * Holds the views of the four-season row and wires each season panel to open
 * SeasonsDetailsActivity. The constructor looks up every child view by id, then attaches one click
 * handler to each LinearLayout panel. Each handler sends the section, a fixed season key and that
 * season's year, read from the shared Seasons object at tap time. The adapter then sets images and
 * texts through the public properties.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Elmerel.Core;

namespace Elmerel
{
    public class MangaAnimeTabSeasonViewHolder_ : RecyclerView.ViewHolder
    {
        public MangaAnimeTabSeasonViewHolder_ (View itemView, Action<int> listener, string section, Seasons seasonsList)
                     : base (itemView)
            {
                // Lookups run once per holder; the adapter reuses these references on every bind
                // instead of searching the view tree again.
                imageSeasonSummer = itemView.FindViewById<ImageView>(Resource.Id.imageSeasonSummer);
                imageSeasonWinter = itemView.FindViewById<ImageView>(Resource.Id.imageSeasonWinter);
                imageSeasonSpring = itemView.FindViewById<ImageView>(Resource.Id.imageSeasonSpring);
                imageSeasonFall = itemView.FindViewById<ImageView>(Resource.Id.imageSeasonFall);
                titleSeasonSummer = itemView.FindViewById<Button>(Resource.Id.titleSeasonSummer);
                titleSeasonWinter = itemView.FindViewById<Button>(Resource.Id.titleSeasonWinter);
                titleSeasonSpring= itemView.FindViewById<Button>(Resource.Id.titleSeasonSpring);
                titleSeasonFall= itemView.FindViewById<Button>(Resource.Id.titleSeasonFall);
                linearSummer = itemView.FindViewById<LinearLayout>(Resource.Id.linearSummer);
                linearWinter = itemView.FindViewById<LinearLayout>(Resource.Id.linearWinter);
                linearSpring= itemView.FindViewById<LinearLayout>(Resource.Id.linearSpring);
                linearFall= itemView.FindViewById<LinearLayout>(Resource.Id.linearFall);
            titleSerieSummer = itemView.FindViewById<TextView>(Resource.Id.titleSerieSummer);
            titleSerieWinter = itemView.FindViewById<TextView>(Resource.Id.titleSerieWinter);
            titleSerieSpring = itemView.FindViewById<TextView>(Resource.Id.titleSerieSpring);
            titleSerieFall= itemView.FindViewById<TextView>(Resource.Id.titleSerieFall);

            // Handlers are attached only to the four panels, so a tap anywhere inside a panel
            // opens that season.
            linearSummer.Click += (object sender, EventArgs e) =>
            {
                // The handler captures section and seasonsList from the constructor, so the year
                // is read when tapped, not when the row is created.
                Intent intent = new Intent(linearSummer.Context, typeof(SeasonsDetailsActivity));
                intent.PutExtra("section", section);
                // Each panel sends a fixed lowercase season key; the fall panel sends "autumn" and
                // reads the Autumn block, though its views are named Fall.
                intent.PutExtra("season", "summer");
                intent.PutExtra("year", seasonsList.data.seasons.summer.year);
                linearSummer.Context.StartActivity(intent);
            };

            linearWinter.Click += (object sender, EventArgs e) =>
            {
                Intent intent = new Intent(linearWinter.Context, typeof(SeasonsDetailsActivity));
                intent.PutExtra("section", section);
                intent.PutExtra("season", "winter");
                intent.PutExtra("year", seasonsList.data.seasons.winter.year);
                linearWinter.Context.StartActivity(intent);
            };

            linearSpring.Click += (object sender, EventArgs e) =>
            {
                Intent intent = new Intent(linearSpring.Context, typeof(SeasonsDetailsActivity));
                intent.PutExtra("section", section);
                intent.PutExtra("season", "spring");
                intent.PutExtra("year", seasonsList.data.seasons.spring.year);
                linearSpring.Context.StartActivity(intent);
            };

            linearFall.Click += (object sender, EventArgs e) =>
            {
                Intent intent = new Intent(linearFall.Context, typeof(SeasonsDetailsActivity));
                intent.PutExtra("section", section);
                intent.PutExtra("season", "autumn");
                intent.PutExtra("year", seasonsList.data.seasons.Autumn.year);
                linearFall.Context.StartActivity(intent);
            };
           
        }

        /// <summary>
        /// Private setters mean only the constructor assigns these views; the adapter only reads
        /// them to fill content.
        /// </summary>
        public ImageView imageSeasonSummer {get; private set;}
        public ImageView imageSeasonWinter {get; private set;}
        public ImageView imageSeasonSpring {get; private set;}
        public ImageView imageSeasonFall {get; private set;}
        public Button titleSeasonSummer {get; private set;}
        public Button titleSeasonWinter {get; private set;}
        public Button titleSeasonSpring {get; private set;}
        public Button titleSeasonFall {get; private set;}

        /// <summary>
        /// The season panels that serve as click targets.
        /// </summary>
        public LinearLayout linearSummer {get; private set;}
        public LinearLayout linearWinter {get; private set;}
        public LinearLayout linearSpring {get; private set;}
        public LinearLayout linearFall {get; private set;}

        /// <summary>
        /// Shortened series titles; the titleSeason buttons above carry the season name and year.
        /// </summary>
        public TextView titleSerieSummer {get; private set;}
        public TextView titleSerieWinter {get; private set;}
        public TextView titleSerieSpring {get; private set;}
        public TextView titleSerieFall {get; private set;}
    }

}
