/*
 * Models feed responses for Newtonsoft.Json: Feed holds a list of DataFeed posts and FeedSingle
 * holds one, both beside a status object. Each DataFeed nests its author (User), attached media
 * lists (Medias), an optional Share and Release, and a list of series entries. Pick the envelope
 * that matches the response shape, since a JSON array under data cannot bind to FeedSingle and a
 * single object cannot bind to Feed's list.
 */
namespace Elmerel.Core
{
	using System.Collections.Generic;
	
	using Newtonsoft.Json;

	public class Feed
	{
		[JsonProperty("status")]
		public StatusFeed status { get; set; }

		[JsonProperty("data")]
		public List<DataFeed> data { get; set; }
	}


	public class FeedSingle
	{
		[JsonProperty("status")]
		public StatusFeed status { get; set; }

		[JsonProperty("data")]
		public DataFeed data { get; set; }
	}


	/// <summary>
	/// Counts such as likes, shares and comments are strings, while the flags and the timestamp are
	/// typed, so a missing bool key reads as false and a missing timestamp reads as 0.
	/// </summary>
	[JsonObject]
	public class DataFeed
	{
		[JsonProperty("message_id")]
		public string Message_id { get; set; }

		[JsonProperty("user_id")]
		public string User_id { get; set; }

		[JsonProperty("message_type_id")]
		public string Message_type_id { get; set; }

		[JsonProperty("media_type")]
		public string Media_type { get; set; }

		[JsonProperty("added_date")]
		public string Added_date { get; set; }

		[JsonProperty("text")]
		public string Text { get; set; }

		[JsonProperty("rss")]
		public string Rss { get; set; }

		[JsonProperty("likes")]
		public string Likes { get; set; }

		[JsonProperty("shares")]
		public string Shares { get; set; }

		[JsonProperty("comments")]
		public string comments { get; set; }

		[JsonProperty("locale")]
		public string Locale { get; set; }

		[JsonProperty("user")]
		public User User { get; set; }

		[JsonProperty("medias")]
		public Medias Medias { get; set; }

		[JsonProperty("time")]
		public string Time { get; set; }

		[JsonProperty("favorite")]
		public bool Favorite { get; set; }

		[JsonProperty("can_comment")]
		public bool Can_comment { get; set; }

		[JsonProperty("has_liked")]
		public bool Has_liked { get; set; }

		[JsonProperty("has_shared")]
		public bool Has_shared { get; set; }

		/// <summary>
		/// This is an int, so a timestamp outside the Int32 range makes deserialization fail.
		/// </summary>
		[JsonProperty("added_date_timestamp")]
		public int Added_date_timestamp { get; set; }

		[JsonProperty("share")]
		public  Share share { get; set; }

		[JsonProperty("series")]
		public List<Series_feed> series { get; set; }

		[JsonProperty("style")]
		public int style { get; set; }

		[JsonProperty("release")]
		public Release release { get; set; }


	}

	[JsonObject]
	public class User
	{
		[JsonProperty("displayname")]
		public string Displayname { get; set; }

		[JsonProperty("profile_image")]
		public string Profile_image { get; set; }

		[JsonProperty("profile_header")]
		public string Profile_header { get; set; }
	}

	[JsonObject]
	public class Medias
	{
		[JsonProperty("images")]
		public List<string> Images { get; set; }

		[JsonProperty("links")]
		public List<string> Links { get; set; }

		[JsonProperty("videos")]
		public List<string> Videos { get; set; }
	}

	[JsonObject]
	public class Share
	{
		[JsonProperty("status")]
		public bool Status { get; set; }

		[JsonProperty("displayname")]
		public string DisplayName { get; set; }

		[JsonProperty("profile_image")]
		public string profile_image { get; set; }
	}

    /// <summary>
    /// Release has no JsonProperty attributes, so Newtonsoft matches keys to these property names
    /// directly, ignoring case when reading, and renaming a property here changes its JSON key.
    /// </summary>
    [JsonObject]
    public class Release
    {
        public string id { get; set; }
        public string text { get; set; }
        public string image_url { get; set; }
        public string type { get; set; }
        public string style { get; set; }
        public string feed_id { get; set; }
        public Series_feed media { get; set; }
    }
}
