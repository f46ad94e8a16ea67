/*
 * Describes the JSON shape of a list response whose entries carry series data and per-user
 * progress, so Newtonsoft.Json can fill these objects from a response body. Each JsonProperty
 * attribute binds a snake_case key to a property, and every value, counts and flags included, is
 * held as a string that callers must parse themselves.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Elmerel.Core
{
    [JsonObject]
    public class AnimeDetail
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

    public class Anime
    {
        public Status status { get; set; }
        public List<MangaDetail> data{ get; set; }
    }
}
