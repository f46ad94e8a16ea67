/*
 * Wraps a status and a list of Data users, with both keys named explicitly.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Elmerel.Core
{
    public class Users
    {
        [JsonProperty("status")]
        public Status status { get; set; }

        [JsonProperty("data")]
        public List<Data> data { get; set; }

    }
}
