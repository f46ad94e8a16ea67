/*
 * Wraps only a status, for responses that return nothing else.
 */
namespace Elmerel.Core
{
	public class GeneralStatus
	{
		public Status status { get; set; }
	}

}
