/*
 * Holds a status plus a list of per-series records with dates, counts and several separate scores.
 * No member carries a JsonProperty attribute, so Newtonsoft.Json matches keys by property name,
 * trying an exact match first and then ignoring case.
 */
using System.Collections.Generic;

namespace Elmerel.Core
{
    public class AnimeStateDetail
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
        /// Spelled as it stands, and the spelling matters: renaming the property would stop the
        /// matching key from binding.
        /// </summary>
        public string formated_date { get; set; }

    }

    public class AnimeState
    {
        public Status status { get; set; }
        public List<AnimeStateDetail> data { get; set; }
    }
}
