/*
 * Supplies the pages of a ViewPager: each page is a SlideShowFragment built from one
 * MangaAnimeState entry and the section name. An AnimeState input is turned into a MangaAnimeState
 * by a JSON round trip, so GetItem reads one type. The page count is a constant five.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V13.App;
using Android.Views;
using Android.Widget;
using Elmerel.Core;
using Newtonsoft.Json;

namespace Elmerel
{
    public class SlideShowAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// Count always reports five pages, so GetItem is asked for positions 0 through 4 and data
        /// needs at least five entries.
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
        /// GetItem reads mangaAnimeStateInfo, so this overload copies its data into one; the two
        /// models bind the same server keys.
        /// </summary>
        public SlideShowAdapter(Android.App.FragmentManager fm, AnimeState slideInfo, string _section) : base(fm)
        {
            animeStateInfo = slideInfo;
            // Newtonsoft.Json maps properties by JSON name. Members that MangaAnimeState does not
            // declare are dropped, while animeStateInfo keeps the original object.
            mangaAnimeStateInfo = JsonConvert.DeserializeObject<MangaAnimeState>(JsonConvert.SerializeObject(slideInfo));
            section = _section;
        }

        public override Android.App.Fragment GetItem(int position)
        {
            // Builds a new fragment on each call; FragmentStatePagerAdapter decides when pages are
            // requested and discarded.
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
