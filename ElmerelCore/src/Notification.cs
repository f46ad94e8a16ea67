/*
 * Maps a notification-list response to a Status plus a list of NotificationDescription entries,
 * each with a user name, image, text, creation time and message id. The time is kept as the raw
 * JSON string, not a DateTime, so any formatting or ordering is left to the caller.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Elmerel.Core
{
    [JsonObject]
    public class NotificationDescription
    {
        [JsonProperty("user_name")]
        public String User_name { get; set; }

        [JsonProperty("profile_image")]
        public String Profile_image { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("created_at")]
        public String Created_at { get; set; }

        [JsonProperty("message_id")]
        public String Message_id { get; set; }


    }

    [JsonObject]
    public class Notification
    {
        [JsonProperty("status")]
        public Status Status { get; set; }

        [JsonProperty("data")]
        public List<NotificationDescription> Data { get; set; }

       
    }



}
