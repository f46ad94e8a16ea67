/*
 * Holds a release chart response as a tree: Chart carries a status and a DataChart, whose days
 * list holds Day entries, each with a dates string and a list of MediaList releases. Each
 * MediaList points to a Date object and to its Series, which in turn carries an Agerating.
 * Json.NET fills these by matching property names to JSON keys, so renaming a property breaks
 * binding unless a JsonProperty attribute keeps the original key.
 */
using System.Collections.Generic;

namespace Elmerel.Core
{
    /// <summary>
    /// Kept as date text, an integer timezone_type and a timezone name; nothing here combines them
    /// into a DateTime.
    /// </summary>
    public class Date
    {
        public string date { get; set; }
        public int timezone_type { get; set; }
        public string timezone { get; set; }
    }

    public class Agerating
    {
        public string age_rating_id { get; set; }
        /// <summary>
        /// Typed object, so whatever JSON value arrives, including null, binds without conversion.
        /// </summary>
        public object language_id { get; set; }
        public string name { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string added_date { get; set; }
        public object updated_date { get; set; }
    }

    public class Series
    {
        public string series_id { get; set; }
        public string series_title { get; set; }
        public string universe_id { get; set; }
        public string release_date { get; set; }
        public string finish_date { get; set; }
        /// <summary>
        /// Counts and scores in Series arrive as strings; parse them before doing arithmetic or
        /// sorting numerically.
        /// </summary>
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
        public object locale { get; set; }
        public object release_day { get; set; }
        public object release_time { get; set; }
        public object release_frequency { get; set; }
        public string mc_id { get; set; }
        public Agerating agerating { get; set; }
        public string seasons { get; set; }
    }

    public class MediaList
    {
        public string media_id { get; set; }
        public string media_number { get; set; }
        public string series_id { get; set; }
        public string media_type_id { get; set; }
        public string release_date { get; set; }
        public string released { get; set; }
        public string released_social { get; set; }
        public string added_date { get; set; }
        public string updated_date { get; set; }
        public string release_day { get; set; }
        public string release_time { get; set; }
        public string release_frequency { get; set; }
        public string media_text { get; set; }
        public string image { get; set; }
        public Date date { get; set; }
        public string date_formated { get; set; }
        public Series series { get; set; }
        /// <summary>
        /// The only numeric field of MediaList; because it is a non-nullable long, the JSON value
        /// must convert to a number, and a null makes deserialization throw.
        /// </summary>
        public long count_down { get; set; }
    }

    public class Day
    {
        public string dates { get; set; }
        public List<MediaList> media_list { get; set; }
    }

    public class DataChart
    {
        public List<Day> days { get; set; }
    }

    public class Chart
    {
        public Status status { get; set; }
        public DataChart data { get; set; }
    }
}
