/*
 * Kinds of planet a map record can hold as its type.
 */
namespace DataLayer
{
	public enum PlanetType
	{
		NPC,
		Opponent,
		Player,
		SelfOpponent,
		Boss,
		ResourceBase,
		SpecialEvent
	}
}
