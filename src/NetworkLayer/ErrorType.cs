/*
 * Error kinds for network replies, numbered from 1.
 */
namespace NetworkLayer
{
	public enum ErrorType
	{
		MapUpdatedForAnotherUser = 1
	}
}
