/*
 * Models a follow response as a Status and a single DataFollow payload. DataFollow keeps every
 * field, including the is_friend and is_following flags, as strings, and its own status string is
 * separate from the outer Status object.
 */
using Newtonsoft.Json;

namespace Elmerel.Core
{
    [JsonObject]
    public class DataFollow
    {
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("url")]
        public string url { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("is_friend")]
        public string Is_friend { get; set; }
        [JsonProperty("is_following")]
        public string Is_following { get; set; }
    }

    [JsonObject]
    public class Follow
    {
        [JsonProperty("status")]
        public Status status { get; set; }

        [JsonProperty("data")]
        public DataFollow data { get; set; }
    }
}
