/*
 * Binds a comment-list response in which each data entry is a CommentObject carrying a comment, a
 * vote and a delete flag.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Elmerel.Core
{
    [JsonObject]
    public class ListComments
    {

        [JsonProperty("data")]
        public List<CommentObject> data { get; set; }

        [JsonProperty("status")]
        public Status status { get; set; }
    }
}
