/*
 * Reads a count response whose data object holds one integer total beside the Status.
 */
using Newtonsoft.Json;

namespace Elmerel.Core
{
    [JsonObject]
	public class NotificationCount
    {
        [JsonProperty("status")]
        public Status Status { get; set; }
        [JsonProperty("data")]
        public DataCount Data { get; set; }
    }


    [JsonObject]
    public class DataCount
    {
        /// <summary>
        /// Stays 0 when the key is absent; a JSON null here fails deserialization because int is
        /// not nullable.
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }
    }


}
