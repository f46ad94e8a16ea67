using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V13.App;
using Android.Views;
using Android.Widget;
using Elmerel.Core;

namespace Elmerel
{
    /// <summary>
    /// Pager with a fixed set of five slides, each a SlideShowFragment.
    /// </summary>
    public class SlideShowAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// Assumes the data holds at least five entries; fewer would throw in GetItem.
        /// </summary>
        const int PageCount = 5;
        MangaAnimeState mangaAnimeStateInfo;
        AnimeState animeStateInfo;
        string section;

        public SlideShowAdapter(Android.App.FragmentManager fm, MangaAnimeState slideInfo, string _section) : base(fm)
        { 
            mangaAnimeStateInfo = slideInfo;
            section = _section;
        }

        /// <summary>
        /// This overload stores only animeStateInfo, while GetItem reads mangaAnimeStateInfo.
        /// </summary>
        public SlideShowAdapter(Android.App.FragmentManager fm, AnimeState slideInfo, string _section) : base(fm)
        {
            animeStateInfo = slideInfo;
            section = _section;
        }

        public override Android.App.Fragment GetItem(int position)
        {
            // Builds a new fragment for each position from mangaAnimeStateInfo.
            return new SlideShowFragment(mangaAnimeStateInfo.data[position], section);
        } 

        public override int Count
        {
            get
            {
                return PageCount;
            }
        }
    }
}
