/*
 * Wraps a Comment together with a vote string and a can_delete flag read from the same JSON
 * object.
 */
using Newtonsoft.Json;
using System;

namespace Elmerel.Core
{
    [JsonObject]
	public class CommentObject
    {
        [JsonProperty("comment")]
        public Comment Comment { get; set; }
        [JsonProperty("vote")]
        public string Vote { get; set; }

        [JsonProperty("can_delete")]
        public Boolean Can_delete { get; set; }
    }
}
