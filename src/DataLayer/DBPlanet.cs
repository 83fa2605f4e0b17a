/*
 * Planet record from the map database. The constructor sets every field, and each is exposed
 * read-only except level and league, which setLevel and setLeague change in place. The copy
 * constructor gives a separate record, so changing a copy's level or league leaves the original as
 * it was.
 */
namespace DataLayer
{
	public class DBPlanet
	{
		private int _id;
		private int _solarSystemId;
		private string _name;
		private int _level;
		private PlanetType _planetType;
		private int _presetNumber;
		private bool _captured;
		private int _changeOpponent;
		private int _league;

		#region Property

		public int Id
		{
			get { return _id; }
		}

		public int SolarSystemId
		{
			get { return _solarSystemId; }
		}

		public string Name
		{
			get { return _name; }
		}

		public int Level
		{
			get { return _level; }
		}

		public PlanetType PlanetType
		{
			get { return _planetType; }
		}

		public int PresetNumber
		{
			get { return _presetNumber; }
		}

		public bool Captured
		{
			get { return _captured; }
		}

		public int ChangeOpponent
		{
			get { return _changeOpponent; }
		}

		public int League
		{
			get { return _league; }
		}
		#endregion

		public DBPlanet(int id, int solarSystemId, string name, int level, PlanetType planetType, int presetNumber,
			bool captured, int changeOpponent, int league)
		{
			_id = id;
			_solarSystemId = solarSystemId;
			_name = name;
			_level = level;
			_planetType = planetType;
			_presetNumber = presetNumber;
			_captured = captured;
			_changeOpponent = changeOpponent;
			_league = league;
		}

		/// <summary>
		/// Copies the other record field by field through the main constructor.
		/// </summary>
		public DBPlanet(DBPlanet other)
			: this(other._id, other._solarSystemId, other._name, other._level, other._planetType, other._presetNumber,
				other._captured, other._changeOpponent, other._league)
		{
		}

		public void setLevel(int level)
		{
			_level = level;
		}

		public void setLeague(int league)
		{
			_league = league;
		}
	}
}
