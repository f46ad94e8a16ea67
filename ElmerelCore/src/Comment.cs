/*
 * Maps one comment record from JSON, with its author nested as a User object. Ids, vote totals and
 * the flag are strings, so any comparison on them is textual until parsed.
 */
using Newtonsoft.Json;

namespace Elmerel.Core
{
    [JsonObject]
    public class Comment
    {

        [JsonProperty("comment_id")]
        public string Comment_id { get; set; }

        [JsonProperty("message_id")]
        public string Message_id { get; set; }

        [JsonProperty("user_id")]
        public string User_id { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("created_date")]
        public string created_date { get; set; }

        [JsonProperty("votes_up")]
        public string votes_up { get; set; }

        [JsonProperty("votes_down")]
        public string Votes_down { get; set; }

        [JsonProperty("flagged")]
        public string Flagged { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        /// <summary>
        /// Filled only when the payload has a "user" object; a missing key leaves it null.
        /// </summary>
        [JsonProperty("user")]
        public User user { get; set; }

    }
}
