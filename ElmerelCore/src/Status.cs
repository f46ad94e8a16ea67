using Newtonsoft.Json;

namespace Elmerel.Core
{
    /// <summary>
    /// Status block of every reply: "type" is "SUCCESS" on success, "error" when the call failed.
    /// </summary>
    [JsonObject]
    public class Status
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Status block of the feed replies (Feed, FeedSingle); same keys as Status.
    /// </summary>
    [JsonObject]
    public class StatusFeed : Status
    {
    }

    /// <summary>
    /// A series linked from a feed post, or the media of a release card.
    /// </summary>
    [JsonObject]
    public class Series_feed
    {
        [JsonProperty("id")]
        public string id { get; set; }

        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("image")]
        public string Image { get; set; }

        [JsonProperty("type")]
        public string type { get; set; }

        [JsonProperty("episode")]
        public string episode { get; set; }
    }
}
