/*
 * Models a response with a status and a list of title entries, each tying a name and its initial
 * to a series_id, series_type_id and language_id, with priority, genres and type kept as plain
 * strings.
 */
using System.Collections.Generic;

namespace Elmerel.Core
{
    public class MangaAnimeAlphabetDetail
    {
        public string title_id { get; set; }
        public string series_id { get; set; }
        public string series_type_id { get; set; }
        public string language_id { get; set; }
        public string name { get; set; }
        public string initial { get; set; }
        public string priority { get; set; }
        public string added_date { get; set; }
        /// <summary>
        /// Typed object so a null or any other JSON value binds without a conversion error.
        /// </summary>
        public object updated_date { get; set; }
        public string profile_image { get; set; }
        public string genres { get; set; }
        public string type { get; set; }

    }

    public class MangaAnimeAlphabet
    {
        public Status status { get; set; }
        public List<MangaAnimeAlphabetDetail> data { get; set; }
    }
}
