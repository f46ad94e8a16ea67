/*
 * Models the detail response for one series: MangaAnimeInfo holds a status and a single
 * MangaAnimeInfoDetail, bound from the JSON key data through JsonProperty. The detail nests the
 * current user's UserListInfo, which nests that user's Score for the series, so code reading
 * scores must check user_list_info and then score for null before going deeper.
 */
using Newtonsoft.Json;

namespace Elmerel.Core
{
    /// <summary>
    /// JsonObject makes Json.NET treat the class as a JSON object, binding each public property by
    /// its name.
    /// </summary>
    [JsonObject]
    public class MangaAnimeInfoDetail
    {
		public string series_id { get; set; }
		public string series_title { get; set; }
		public string release_date { get; set; }
		public string finish_date { get; set; }
		public string episode_count { get; set; }
		public string volume_count { get; set; }
		public string profile_image { get; set; }
		public string display { get; set; }
		public string series_type_id { get; set; }
		public string category_id { get; set; }
		public string series_status { get; set; }
		public string age_rating_id { get; set; }
		public string release_date_format { get; set; }
		public string finish_date_format { get; set; }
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
		public string summary_text { get; set; }
		public string genres { get; set; }
		public string alt_titles { get; set; }
		public string formated_date { get; set; }
		/// <summary>
		/// The only bool in the detail; since bool is not nullable, a JSON null here makes Json.NET
		/// throw during deserialization.
		/// </summary>
		public bool subscribed { get; set; }
        public UserListInfo user_list_info { get; set; }
        public string series_type_name { get; set; }
    }

    public class MangaAnimeInfo
    {
        public Status status { get; set; }

        /// <summary>
        /// Without this attribute the property name would not match the JSON key data and the
        /// detail would stay null.
        /// </summary>
        [JsonProperty("data")]
        public MangaAnimeInfoDetail mangaAnimeInfoDetail { get; set; }
    }



    public class UserListInfo
    {
        public string series_id { get; set; }
        public string user_id { get; set; }
        public string series_type_id { get; set; }
        /// <summary>
        /// status, is_favorite and the progress counters are strings; parse them before comparing
        /// or adding them.
        /// </summary>
        public string status { get; set; }
        public string is_favorite { get; set; }
        public string episodes_watched { get; set; }
        public string chapters_read { get; set; }
        public string volumes_read { get; set; }
        public string added_date { get; set; }
        public object updated_date { get; set; }
        public Score score { get; set; }
    }

    public class Score
    {
        public string series_id { get; set; }
        public string user_id { get; set; }
        public string story { get; set; }
        public string art { get; set; }
        public string sound { get; set; }
        public string characters { get; set; }
        public string enjoyment { get; set; }
        public string overall { get; set; }
        public string detailed { get; set; }
        public string added_date { get; set; }
        public object updated_date { get; set; }
    }
}
