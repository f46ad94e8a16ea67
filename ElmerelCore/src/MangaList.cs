/*
 * Gives the JSON shape for a manga list: Manga holds a Status and a list of MangaDetail rows, and
 * each row binds snake_case keys such as series_id and chapters_read through JsonProperty. All row
 * values are strings, so numeric fields need parsing before arithmetic or sorting by value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Elmerel.Core
{
    [JsonObject]
    public class MangaDetail
    {
        [JsonProperty("series_id")]
        public string Series_id { get; set; }
        [JsonProperty("score")]
        public string Score { get; set; }
        [JsonProperty("main_title")]
        public string Main_title { get; set; }
        [JsonProperty("episode_count")]
        public string Episode_count { get; set; }
        [JsonProperty("volume_count")]
        public string Volume_count { get; set; }
        [JsonProperty("is_favorite")]
        public string Is_favorite { get; set; }
        [JsonProperty("episodes_watched")]
        public string Episodes_watched { get; set; }
        [JsonProperty("chapters_read")]
        public string Chapters_read { get; set; }
        [JsonProperty("image")]
        public string Image { get; set; }
        [JsonProperty("status_string")]
        public string status_string { get; set; }
    }

    public class Manga
    {
        public Status status { get; set; }
        public List<MangaDetail> data{ get; set; }
    }
} //MangaList
