using System.Collections.Generic;
using Elmerel.Core;
using Newtonsoft.Json;

namespace Elmerel
{
    public class AnnouncementDetail
    {
        public int id { get; set; }
        public string text { get; set; }
        public string image_url { get; set; }

        /// <summary>
        /// Series_feed lives in Elmerel.Core while this file is in Elmerel, hence the full
        /// qualification.
        /// </summary>
        [JsonProperty("series")]
        public Elmerel.Core.Series_feed series { get; set; }
        /// <summary>
        /// type and style are ints, so a non-numeric value fails deserialization.
        /// </summary>
        public int type { get; set; }
        public int style { get; set; }
        public int feed_id { get; set; }
    }

    public class Announcement
    {
        public Elmerel.Core.Status status { get; set; }
        public List<AnnouncementDetail> data { get; set; }
    }
}
