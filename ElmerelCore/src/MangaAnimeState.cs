/*
 * Holds a status plus a list of detail rows that repeat the AnimeState row shape and add genres
 * and type. Without JsonProperty attributes, Newtonsoft.Json binds keys to these properties by
 * name, exact match first and then case-insensitive, so renaming a property changes which key it
 * reads.
 */
using System.Collections.Generic;

namespace Elmerel.Core
{
    public class MangaAnimeStateDetail
    {
        public string series_id { get; set; }
        public string series_title { get; set; }
        public string release_date { get; set; }
        public string finish_date { get; set; }
        public string episode_count { get; set; }
        public string volume_count { get; set; }
        public string profile_image { get; set; }
        public string story_score { get; set; }
        public string art_score { get; set; }
        public string characters_score { get; set; }
        public string sound_score { get; set; }
        public string enjoyment_score { get; set; }
        public string overall_score { get; set; }
        public string total_scores { get; set; }
        public string added_date { get; set; }
        public string updated_date { get; set; }
        public string mc_id { get; set; }
        /// <summary>
        /// Held as one string rather than a list of separate genres.
        /// </summary>
        public string genres { get; set; }
        public string type { get; set; }
        public string formated_date { get; set; }

    }

    public class MangaAnimeState
    {
        public Status status { get; set; }
        public List<MangaAnimeStateDetail> data { get; set; }
    }
}
