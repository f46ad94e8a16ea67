/*
 * Describes a friends-list response: a Status followed by a list of FriendsDetails, each pairing
 * profile fields with a nested FriendStatus record. The relationship flags stay strings, so
 * callers compare text rather than booleans.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Elmerel.Core
{
    [JsonObject]
    public class FriendsDetails
    {
        [JsonProperty("user_id")]
        public string User_id { get; set; }
        [JsonProperty("displayname")]
        public string Displayname { get; set; }
        [JsonProperty("profile_image")]
        public string Profile_image { get; set; }
        [JsonProperty("profile_header")]
        public string profile_header { get; set; }
        [JsonProperty("is_friend")]
        public string Is_friend { get; set; }
        [JsonProperty("is_following")]
        public string Is_following { get; set; }
        /// <summary>
        /// Left null when the entry lacks a friend_status object.
        /// </summary>
        [JsonProperty("friend_status")]
        public FriendStatus friend_status { get; set; }
    }

    [JsonObject]
    public class Friends
    {
        [JsonProperty("status")]
        public Status status { get; set; }
        [JsonProperty("data")]
        public List<FriendsDetails> Data { get; set; }
    }
}
