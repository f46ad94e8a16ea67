/*
 * Binds just the status object of a post response.
 */
namespace Elmerel.Core
{
	using Newtonsoft.Json;

	public class Post
	{
		[JsonProperty("status")]
		public Status status { get; set; }
	}
}
