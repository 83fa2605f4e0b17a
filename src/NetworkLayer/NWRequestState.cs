/*
 * Stages a network request can be in, from creation to response or breakage.
 */
namespace NetworkLayer
{
	public enum NWRequestState
	{
		Created,
		Sending,
		ReceivedResponse,
		Broken
	}
}
