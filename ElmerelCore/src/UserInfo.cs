/*
 * Describes a user-profile response: UserInfo wraps a Status and one DataInfo, which nests an
 * IsFriend and an IsFollowing record for the relationship between two users. FriendStatus and
 * IsFriend bind the same five keys, so one JSON shape can fill either, and FriendStatus is the
 * type used inside FriendsDetails. Apart from my_profile, every value here is a string.
 */
using Newtonsoft.Json;
using System;

namespace Elmerel.Core
{
    [JsonObject]
    public class FriendStatus
    {
        [JsonProperty("user_id")]
        public string user_id { get; set; }

        [JsonProperty("friend_id")]
        public string friend_id { get; set; }

        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("requested")]
        public string requested { get; set; }

        [JsonProperty("added_date")]
        public string added_date { get; set; }

    }

    [JsonObject]
    public class IsFriend
    {
        [JsonProperty("user_id")]
        public string user_id { get; set; }

        [JsonProperty("friend_id")]
        public string friend_id { get; set; }

        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("requested")]
        public string requested { get; set; }

        [JsonProperty("added_date")]
        public string added_date { get; set; }

    }

    [JsonObject]
    public class IsFollowing
    {
        [JsonProperty("user_id")]
        public string user_id { get; set; }

        [JsonProperty("follower_id")]
        public string follower_id { get; set; }

        [JsonProperty("confirmed")]
        public string confirmed { get; set; }

        [JsonProperty("added_date")]
        public string added_date { get; set; }

    }

    [JsonObject]
    public class DataInfo
    {
        [JsonProperty("user_id")]
        public string user_id { get; set; }

        [JsonProperty("email")]
        public string email { get; set; }

        [JsonProperty("displayname")]
        public string displayname { get; set; }

        [JsonProperty("profile_header")]
        public string profile_header { get; set; }

        [JsonProperty("profile_header_mobile")]
        public string profile_header_mobile { get; set; }

        /// <summary>
        /// Expects a JSON object at this key, unlike FriendsDetails, where is_friend is a plain
        /// string.
        /// </summary>
        [JsonProperty("is_friend")]
        public IsFriend is_friend { get; set; }

        /// <summary>
        /// Bound from a nested object with follower_id and confirmed keys; left null when the key
        /// is missing.
        /// </summary>
        [JsonProperty("is_following")]
        public IsFollowing is_following { get; set; }

        /// <summary>
        /// The only boolean on the profile; a missing key leaves it false, and a JSON null fails to
        /// bind to the non-nullable type.
        /// </summary>
        [JsonProperty("my_profile")]
        public Boolean my_profile { get; set; }

        [JsonProperty("profile_image")]
        public string profile_image { get; set; }

        [JsonProperty("profile_privacy")]
        public string profile_privacy { get; set; }

        [JsonProperty("welcome")]
        public string welcome { get; set; }

        [JsonProperty("sex")]
        public string sex { get; set; }

    }

    [JsonObject]
    public class UserInfo
    {
        [JsonProperty("status")]
        public Status status { get; set; }

        [JsonProperty("data")]
        public DataInfo data { get; set; }
    }
}
