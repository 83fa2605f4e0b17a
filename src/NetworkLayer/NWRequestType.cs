/*
 * Kinds of network request; NWManagerProxy sends all of its requests as Block.
 */
namespace NetworkLayer
{
	public enum NWRequestType
	{
		Typical,
		Simple,
		Queue,
		Block,
		AuthOnStart,
		Auth,
		BlockQueue,
		BlockQueueImmediate
	}
}
