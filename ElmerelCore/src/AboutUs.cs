/*
 * Models an about response: a status plus a Data_ object carrying one message string.
 */
using Newtonsoft.Json;

namespace Elmerel.Core
{
	public class Data_
	{
		public string message { get; set; }
	}

	public class AboutUs
	{
		public Status status { get; set; }

		[JsonProperty("data")]
		public Data_ data { get; set; }
	}
}
