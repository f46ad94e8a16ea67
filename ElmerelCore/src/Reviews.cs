/*
 * Models review responses: Review carries a status and a list of ReviewDetail entries, whose vote
 * counts are strings, while StatusReview pairs a status with a plain list of strings.
 */
using System;
using System.Collections.Generic;

namespace Elmerel.Core
{
    public class ReviewDetail
    {
        public string review_id { get; set; }
        public string series_id { get; set; }
        public string user_id { get; set; }
        public string review_text { get; set; }
        public string language_id { get; set; }
        public string source { get; set; }
        /// <summary>
        /// Typed object so a null or non-string source_url binds without conversion errors.
        /// </summary>
        public object source_url { get; set; }
        /// <summary>
        /// Vote fields arrive as strings; convert them before ranking reviews by votes.
        /// </summary>
        public string votes_up { get; set; }
        public string votes_down { get; set; }
        public string votes_total { get; set; }
        public string votes_diff { get; set; }
        public string flagged { get; set; }
        public string added_date { get; set; }
        public string updated_date { get; set; }
        public string displayname { get; set; }
        public string avatar { get; set; }
        public string formated_date { get; set; }
    }

    public class Review
    {
        public Status status { get; set; }
        public List<ReviewDetail> data { get; set; }
    }

    public class StatusReview
    {
        public Status status { get; set; }
        public List<String> data { get; set; }
    }
}
