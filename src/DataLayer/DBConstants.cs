/*
 * Shared string constants for building SQL text. Statement prefixes end in a space or after FROM,
 * so a table name can be appended straight after them. The rest are table names, column names for
 * planets, solar systems, stored requests and the storage record, and the names used for the map
 * database file.
 */
namespace DataLayer
{
	public static class DBConstants
	{
		public const string queryDelete = "DELETE FROM ";
		public const string queryInsert = "INSERT INTO ";
		public const string queryUpdate = "UPDATE ";
		public const string querySelect = "SELECT ";
		public const string queryExist = "SELECT 1 FROM ";
		/// <summary>
		/// Aliases the count column as count, so readers fetch the result by that name.
		/// </summary>
		public const string queryCount = "SELECT COUNT(*) AS count FROM ";

		public const string kPlanetTable = "Planet";
		public const string kSolarSystemTable = "SolarSystem";
		public const string kStorageTable = "Storage";
		public const string kRequestTable = "Requests";

		/// <summary>
		/// The single record id is kept as text, ready to be spliced into a query.
		/// </summary>
		public const string KSingleRecordId = "1";
		public const string StorageSID = "SID";

		public const string RequestURL = "URL";
		public const string RequestDataForm = "DataForm";
		public const string RequestType = "Type";
		public const string RequestMethod = "Method";
		public const string RequestUniqueID = "UniqueID";

		public const string PlanetId = "Id";
		public const string PlanetSolarSystemId = "SolarSystemId";
		public const string PlanetName = "Name";
		public const string PlanetLevel = "Level";
		public const string PlanetType = "Type";
		public const string PresetNumber = "PresetNumber";
		public const string Captured = "Captured";

		public const string SolarSystermId = "Id";
		public const string SolarSystermName = "Name";
		public const string SolarSystermCanBuyField = "IsCanBuy";
		public const string SolarSystermOpenField = "IsOpen";
		public const string SolarSystermPriceField = "PriceToOpen";

		/// <summary>
		/// The persistent and streaming-assets entries share one file name; the memory-stream entry
		/// has no extension.
		/// </summary>
		public const string kDBPersistentPath = "GlobalMap.db";
		public const string kDBStreamingAssetsPath = "GlobalMap.db";
		public const string kDBMemoryStream = "GlobalMap";
	}
}
