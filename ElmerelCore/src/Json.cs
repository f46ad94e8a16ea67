/*
 * Describes JSON response shapes for user accounts, read and written with Newtonsoft.Json:
 * UserJsonObject wraps a status and one Data record, while SignUp carries only the status. Each
 * JsonProperty attribute binds a property to an exact snake_case key, so renaming a C# property is
 * harmless but changing the key string changes what is read or written. Every Data field is a
 * string, including ids, counts, flags and dates, so callers convert those values themselves.
 */
namespace Elmerel.Core
{
	using Newtonsoft.Json;

	public class UserJsonObject
	{
		[JsonProperty("status")]
		public Status status { get; set; }

		[JsonProperty("data")]
		public Data data { get; set; }
	}


	/// <summary>
	/// Keys absent from the JSON leave the matching property null, and keys with no matching
	/// property are dropped under the serializer's default settings.
	/// </summary>
	[JsonObject]
	public class Data
	{
		[JsonProperty("user_id")]
		public string User_id { get; set; }

		[JsonProperty("email")]
		public string Email { get; set; }

		[JsonProperty("password")]
		public string Password { get; set; }

		[JsonProperty("firstname")]
		public string Firstname { get; set; }

		[JsonProperty("lastname")]
		public string Lastname { get; set; }

		[JsonProperty("displayname")]
		public string Displayname { get; set; }

		[JsonProperty("registered")]
		public string Registered { get; set; }

		[JsonProperty("lastvisit")]
		public string Lastvisit { get; set; }

		[JsonProperty("dob")]
		public string Dob { get; set; }

		[JsonProperty("sex")]
		public string Sex { get; set; }

		[JsonProperty("timezone")]
		public string Timezone { get; set; }

		[JsonProperty("city_id")]
		public string City_id { get; set; }

		[JsonProperty("state_id")]
		public string State_id { get; set; }

		[JsonProperty("country_id")]
		public string Country_id { get; set; }

		[JsonProperty("profile_privacy")]
		public string Profile_privacy { get; set; }

		[JsonProperty("interests")]
		public string Interests { get; set; }

		[JsonProperty("profile_image")]
		public string Profile_image { get; set; }

		[JsonProperty("profile_header")]
		public string Profile_header { get; set; }

		[JsonProperty("user_active")]
		public string User_active { get; set; }

		[JsonProperty("user_level")]
		public string User_level { get; set; }

		[JsonProperty("user_login_tries")]
		public string User_login_tries { get; set; }

		[JsonProperty("user_last_login_try")]
		public string User_last_login_try { get; set; }

		[JsonProperty("session_time")]
		public string Session_time { get; set; }

		[JsonProperty("session_page")]
		public string Session_page { get; set; }

		[JsonProperty("welcome")]
		public string Welcome { get; set; }

		[JsonProperty("user_activation_key")]
		public string User_activation_key { get; set; }

		[JsonProperty("user_activation_email")]
		public string User_activation_email { get; set; }

		[JsonProperty("user_activation_forgot")]
		public string User_activation_forgot { get; set; }

		[JsonProperty("language")]
		public string Language { get; set; }

		[JsonProperty("session_id")]
		public string Session_id { get; set; }
	}


	/// <summary>
	/// Any data key in a sign-up response is not bound here, so only the status survives
	/// deserialization.
	/// </summary>
	public class SignUp
	{
		[JsonProperty("status")]
		public Status status { get; set; }
	}
}
