/*
 * Chooses whether the map database lives only in memory or in a file under the persistent path.
 */
namespace DataLayer
{
	public enum DBCreationType
	{
		InMemory,
		InPersistentPath
	}
}
