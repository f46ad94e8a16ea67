/*
 * Models a response listing feed news sources: a status and a list of FeedNewsDetails, each
 * holding a source's url, owner, logo and last_id and last_etag values, all as strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Elmerel.Core
{
    public class FeedNewsDetails
    {
        public string source_id { get; set; }
        public string user_id { get; set; }
        public string url { get; set; }
        public string last_id { get; set; }
        public string last_etag { get; set; }
        public string created_date { get; set; }
        public string updated_date { get; set; }
        public string is_public { get; set; }
        public string logo { get; set; }
    }

    public class FeedNews
    {
        public Status status { get; set; }
        public List<FeedNewsDetails> data { get; set; }
    }

}
