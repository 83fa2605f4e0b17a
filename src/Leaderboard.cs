using System.Collections.Generic;
using LitJson;

/// <summary>
/// Field names must match the JSON keys, since LitJson maps keys to public fields by name.
/// </summary>
public class LeaderBoardsScore
{
	// Top
	public List<PlayerScoreTop> top;
	// Ближайшие к позишину
	public List<PlayerScore> neighbors;
	// Сервера под топ
	public List<string> servers;

	// Время до след обновления
	public int timeToUpdate;

	// Собственная позиция в общем рейтинге
	public int myPosition;

	/// <summary>
	/// LitJson needs a parameterless constructor to build the object before filling its fields.
	/// </summary>
	public LeaderBoardsScore()
	{
	}
}

public class PlayerScore
{
	// Позиция в рейтинге
	public int pos;
	// Рейтинг
	public int rat;
	/// <summary>
	/// Neighbour entries carry an explicit pos because they start at the player's position, not at
	/// the top.
	/// </summary>
	public string name;
	public int serv;
	public int league;

	public PlayerScore()
	{
	}
}

public class PlayerScoreTop
{
	// Рейтинг
	public int rat;
	public string name;
	public int serv;
	public int league;

	public PlayerScoreTop()
	{
	}
}

/**
 *	Рейтинг в Лиге
 */
public class LeagueBoardsScore
{
	// Top
	public List<LeagueScoreTop> top;

	// Ближайшие к позиции
	public List<LeagueScore> neighbors;

	// Сервера под топ
	public List<string> servers;
	// Время до след обновления
	public int timeToUpdate;
	// Собственная позиция в общем рейтинге
	public int myPosition;

	// Верхняя граница
	public int highBorder;
	// Нижняя граница
	public int lowBorder;

	// Минимально нужно очков для рейтинга
	public int leastPoints;
	// Кд рефреша
	public int timeToRefresh;
	// Жетоны лиги
	public int tokens;

	// Номер лиги или -1 не участвует в соревнованиях
	public int league;

	/// <summary>
	/// Kept so LitJson can create the object during deserialization.
	/// </summary>
	public LeagueBoardsScore()
	{
	}
}

/**
  *	Юнит в таблице лиги (_static.dungeonRating)
  */
public class LeagueScore
{
	// Позиция в рейтинге
	public int pos;
	// Рейтинг
	public int rat;
	public string name;
	public int serv;

	public LeagueScore()
	{
	}
}

public class LeagueScoreTop
{
	// Рейтинг
	public int rat;
	public string name;
	public int serv;

	public LeagueScoreTop()
	{
	}
}
