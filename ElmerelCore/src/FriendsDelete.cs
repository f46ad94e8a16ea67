/*
 * Reuses FriendsDetails for the single record that sits beside the Status in a delete response.
 */
using Newtonsoft.Json;

namespace Elmerel.Core
{
    [JsonObject]
    public class FriendsDelete
    {
        [JsonProperty("status")]
        public Status status { get; set; }
        [JsonProperty("data")]
        public FriendsDetails Data { get; set; }
    }
}
