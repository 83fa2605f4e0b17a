/*
 * Keeps the game's SQLite store behind a Unity singleton that survives scene loads. On Awake it
 * opens the database file in the persistent data path. When that file is missing, it downloads the
 * template from StreamingAssets in a coroutine, writes it there and opens the copy. Every query
 * reaches the connection through the lazy database property and follows one pattern: build a
 * SQLiteQuery from a prebuilt static SQL string, bind values in placeholder order, Step, then
 * Release. Most planet and solar-system writes raise change events, request-table writes raise
 * none, and reads turn rows back into DBPlanet, DBSolarSystem and NWRequest objects.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

namespace DataLayer
{
	public class DatabaseManager : MonoSingleton<DatabaseManager> 
	{
		
		/// <summary>
		/// Raised with no arguments after planet-table writes, so listeners must reread whatever
		/// data they need.
		/// </summary>
		public delegate void OnPlanetTableChanged();
		public event OnPlanetTableChanged OnPlanetTableChangedEvent;

		public delegate void OnSolarSystemTableChanged();
		public event OnSolarSystemTableChanged OnSolarSystemTableChangedEvent;
		
		/// <summary>
		/// Null until the first open; queries reach it only through the database property, which
		/// creates it on demand.
		/// </summary>
		private SQLiteDB _database;
		
		#region Queries
		
		#region PlanetTableQueries
		//table Planet
		private static readonly string _deleteAllPlanetQuery = DBConstants.queryDelete
			+ DBConstants.kPlanetTable + ";";
		
		/// <summary>
		/// The seven placeholders are bound positionally, so AddPlanet must bind values in exactly
		/// this column order.
		/// </summary>
		private static readonly string _insertPlanetQuery = DBConstants.queryInsert + DBConstants.kPlanetTable 
			+ " (Id, SolarSystemId, Name, Level, Type, PresetNumber,Captured) VALUES(?,?,?,?,?,?,?);";
		
		/// <summary>
		/// SET values come first and the key pair last; UpdatePlanet binds in that same order.
		/// </summary>
		private static readonly string _updateByIdPlanetQuery = DBConstants.queryUpdate 
			+ DBConstants.kPlanetTable + " SET Name = ?, Level = ?, Type = ? , PresetNumber = ?, " +
			"Captured = ? WHERE Id = ? and SolarSystemId = ? ;";
		
		private static readonly string _updateTypePlanetQuery = DBConstants.queryUpdate 
			+ DBConstants.kPlanetTable + " SET Type = ? WHERE Id = ? and SolarSystemId = ?;";

		private static readonly string _updateLevelPlanetQuery = DBConstants.queryUpdate 
			+ DBConstants.kPlanetTable + " SET Level = ? WHERE Id = ? and SolarSystemId = ?;";

		private static readonly string _updateCapturedFlagPlanetQuery = DBConstants.queryUpdate 
			+ DBConstants.kPlanetTable + " SET Captured = ? WHERE Id = ? and SolarSystemId = ?;";
		
		/// <summary>
		/// A planet row is looked up by both Id and SolarSystemId; every per-planet query in this
		/// class uses that pair.
		/// </summary>
		private static readonly string _existPlanetQuery = DBConstants.queryExist 
			+ DBConstants.kPlanetTable + " WHERE Id = ? and SolarSystemId = ?;";

		/// <summary>
		/// Booleans are stored as 0 or 1, so CountPlanetCaptured binds 1 here to count captured
		/// planets.
		/// </summary>
		private static readonly string _countCaptured = DBConstants.queryCount 
			+ DBConstants.kPlanetTable + " WHERE Captured = ?;";

		#endregion
		
		#region Solar System Table Queries
		//table SolarSystem
		private static readonly string _deleteAllSolarSystemQuery = DBConstants.queryDelete
			+ DBConstants.kSolarSystemTable + ";";
		
		private static readonly string _insertSolarSystemQuery = DBConstants.queryInsert + DBConstants.kSolarSystemTable 
			+ " (Id, Name, IsCanBuy, IsOpen, PriceToOpen) VALUES(?,?,?,?,?);";
		
		private static readonly string _updateByIdSolarSystemQuery = DBConstants.queryUpdate 
			+ DBConstants.kSolarSystemTable + " SET Name = ?, IsCanBuy = ?, IsOpen = ?, PriceToOpen = ? WHERE Id = ?;";

		private static readonly string _updateOpenStatusSolarSystemQuery = DBConstants.queryUpdate 
			+ DBConstants.kSolarSystemTable + " SET IsOpen = ? WHERE Id = ?;";

		private static readonly string _updateIsCanBuyStatusSolarSystemQuery = DBConstants.queryUpdate 
			+ DBConstants.kSolarSystemTable + " SET IsCanBuy = ? WHERE Id = ?;";
		
		private static readonly string _existSolarSystemQuery = DBConstants.queryExist 
			+ DBConstants.kSolarSystemTable + " WHERE Id = ?;";		

		#endregion
		
		#region StorageQueries
		
		/// <summary>
		/// The storage table is used as a single row whose Id is fixed at KSingleRecordId, so its
		/// queries embed that id instead of binding it.
		/// </summary>
		private static readonly string _existStorageQuery = DBConstants.queryExist 
			+ DBConstants.kStorageTable + " WHERE Id = "
				+ DBConstants.KSingleRecordId + ";";
		
		private static readonly string _createStorageQuery = DBConstants.queryInsert 
			+ DBConstants.kStorageTable + " (Id) VALUES(" + DBConstants.KSingleRecordId + ");";
		
		/// <summary>
		/// Writes the SID column of that single row with an UPDATE, so the row must already exist;
		/// CreateStorageIfNotExist inserts it when missing.
		/// </summary>
		private static readonly string _insertSIDStorageQuery = DBConstants.queryUpdate
			+ DBConstants.kStorageTable + " SET " + DBConstants.StorageSID + " = ? WHERE Id = "
				+ DBConstants.KSingleRecordId + ";";
		#endregion
		
		#region RequestsTableQueries
		//table Requests
		private static readonly string _deleteRequestByUniqueIDQuery = DBConstants.queryDelete
			+ DBConstants.kRequestTable + " WHERE " + DBConstants.RequestUniqueID + " = ?;";
		
		private static readonly string _deleteAllRequestQuery = DBConstants.queryDelete
			+ DBConstants.kRequestTable + ";";
		
		private static readonly string _insertRequestQuery = DBConstants.queryInsert + DBConstants.kRequestTable 
			+ " (" + DBConstants.RequestURL + ", "+ DBConstants.RequestDataForm + ", " + DBConstants.RequestType + ", "
			+ DBConstants.RequestMethod + ", " + DBConstants.RequestUniqueID + ") VALUES(?,?,?,?,?);";
		
		/// <summary>
		/// Requests are keyed by RequestUniqueID, which is bound last for the WHERE clause.
		/// </summary>
		private static readonly string _updateRequestQuery = DBConstants.queryUpdate 
			+ DBConstants.kRequestTable + " SET " + DBConstants.RequestURL + " = ?, "
			+ DBConstants.RequestDataForm + " = ?, " + DBConstants.RequestType + " = ?, " + DBConstants.RequestMethod + " = ? WHERE " 
				+ DBConstants.RequestUniqueID + " = ?;";

		private static readonly string _existRequestQuery = DBConstants.queryExist 
			+ DBConstants.kRequestTable + " WHERE " + DBConstants.RequestUniqueID + " = ?;";
		
		/// <summary>
		/// Selects only the key and the data form, which is all UpdateSIDInAllRequsets needs to
		/// rewrite each stored form.
		/// </summary>
		private static readonly string _getAllUniqueIDAndDataFormsRequestQuery = DBConstants.querySelect 
			+ DBConstants.RequestUniqueID + ", " + DBConstants.RequestDataForm + " FROM " + DBConstants.kRequestTable + ";";
		
		private static readonly string _updateDataFormForUniqueIDRequestQuery = DBConstants.queryUpdate 
			+ DBConstants.kRequestTable + " SET " + DBConstants.RequestDataForm + " = ? WHERE " + DBConstants.RequestUniqueID
				+ " = ?;";

		private static readonly string _getAllPlanetsQuery = DBConstants.querySelect 
			+ "*" + " FROM " + DBConstants.kPlanetTable + ";";
		
		private static readonly string _getPlanetByIdPlanetsQuery = DBConstants.querySelect 
			+ "*" + " FROM " + DBConstants.kPlanetTable + " WHERE Id = ? and SolarSystemId = ?;";
		
		private static readonly string _getAllSolarSystemsQuery = DBConstants.querySelect 
			+ "*" + " FROM " + DBConstants.kSolarSystemTable + ";";

		private static readonly string _getRequestByUniqueIDQuery = DBConstants.querySelect 
			+ "*" + " FROM " + DBConstants.kRequestTable + " WHERE " + DBConstants.RequestUniqueID + " = ?;";
		
		/// <summary>
		/// Ordered by ascending Id so GetRequestList returns rows in a stable order.
		/// </summary>
		private static readonly string _getRequestListQuery = DBConstants.querySelect 
			+ "*" + " FROM " + DBConstants.kRequestTable + " ORDER BY Id ASC;";
		#endregion
		
		#endregion	
		
		public DatabaseManager()
		{
			
		}
		
		/// <summary>
		/// Only returns the coroutine for an in-memory copy of the template; nothing runs until a
		/// caller starts or iterates it.
		/// </summary>
		private IEnumerator CreateDatabaseInMemoryFromStreamingAssetsTemplate()
		{
			return CreateDatabaseFromTemplateInStreamingAssets(DBCreationType.InMemory);
		}

		public bool IsDatabaseExist(string path)
		{
			if(File.Exists(path))
			{	
				return true;
			}
			return false;
		}

		public void RemoveDatabase(string path)
		{
			if(IsDatabaseExist(path))
			{
				File.Delete(path);
			}
		}
		
		/// <summary>
		/// Opens the persistent copy when it exists; the template is copied only when the file is
		/// missing, so an existing file is reused on later launches.
		/// </summary>
		private void CreateDatabaseInPersistentPathFromStreamingAssetsTemplate()
		{
			var pathToDB = Application.persistentDataPath + Path.DirectorySeparatorChar 
												+ DBConstants.kDBPersistentPath;
			if(IsDatabaseExist(pathToDB))
			{
				OpenDatabase(pathToDB);
			}
			else
			{
				// Started as a coroutine from Awake, so the copy finishes on later frames, before
				// the first answer from the server reaches the store.
				StartCoroutine(CreateDatabaseFromTemplateInStreamingAssets(DBCreationType.InPersistentPath));			
			}
		}

		/// <summary>
		/// Exceptions from Open are logged and swallowed, so a failed open still leaves _database
		/// non-null.
		/// </summary>
		private void OpenDatabase(string path)
		{
			_database = new SQLiteDB();
			Debug.Log("DB!!! GET Database from persistent datapath");
			try
			{
				_database.Open(path);
			}
			catch(Exception e)
			{
				Debug.Log("Fail with Exception " + e.ToString());
			}

			if(_database != null)
			{
				ClearDBOnEnterApplication();
			}
		}

		private void ClearDBOnEnterApplication()
		{
		}
				
		/// <summary>
		/// WWW is used to read the template, so both plain file paths and URL-style StreamingAssets
		/// paths load the same way. _database is assigned before the first yield, so when started
		/// with StartCoroutine the field is already non-null when the call returns. The open itself
		/// happens on a later frame, after the download ends.
		/// </summary>
		private IEnumerator CreateDatabaseFromTemplateInStreamingAssets(DBCreationType creationType)
		{
			_database = new SQLiteDB();

			byte[] bytes = null;
			
			string dbpath = Application.streamingAssetsPath +
				Path.DirectorySeparatorChar + DBConstants.kDBStreamingAssetsPath;
			if(!dbpath.Contains("://"))
			{
				dbpath = "file://" + dbpath;
			}
			
			WWW www = new WWW (dbpath);			
			// Waits for the download to finish before the bytes are read.
			yield return StartCoroutine(Download(www));
			bytes = www.bytes;
			
			// A failed or empty download opens nothing and leaves the fresh SQLiteDB created above
			// in _database.
			if (bytes != null && bytes.Length > 0)
			{
				try
				{
					switch(creationType)
					{
					case DBCreationType.InMemory:
						MemoryStream memStream = new MemoryStream();
						memStream.Write (bytes, 0, bytes.Length);
						_database.OpenStream(DBConstants.kDBMemoryStream, memStream);
						break;
					case DBCreationType.InPersistentPath:
						string filename = Application.persistentDataPath + 
							Path.DirectorySeparatorChar + DBConstants.kDBPersistentPath;
						// FileMode.Create overwrites any existing file, and the using block closes
						// the stream before Open reads the file.
						using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
			           	{
							fs.Write(bytes, 0, bytes.Length);			
						}
						_database.Open(filename);
						break;
					}
				}
				catch(Exception e)
				{
					// Errors are only logged; the coroutine still ends normally.
					Debug.Log("Fail with Exception " + e.ToString());
				}
			}
		
			yield break;
		}
		
		/// <summary>
		/// Yielding a WWW suspends the coroutine until the request completes.
		/// </summary>
		private IEnumerator Download(WWW www)
	    {
	        yield return www;
	    }
		
		/// <summary>
		/// On first access with no database, runs the same setup as Awake. If that setup has to
		/// copy the template, the returned instance is opened only after the download completes on
		/// a later frame.
		/// </summary>
		SQLiteDB database
		{
			get
			{
				if(_database == null)
				{
					CreateDatabaseInPersistentPathFromStreamingAssetsTemplate();
				}
	    		return _database;
			}
		}
		
		#region PlanetsTableInteractions
		
		private void Awake()
		{
        	// Keeps this singleton, and the database it holds, alive across scene loads.
        	DontDestroyOnLoad(gameObject);	
			CreateDatabaseInPersistentPathFromStreamingAssetsTemplate();
    	}

    	protected override void Destroy()
    	{
    		
    	}

    	private void OnApplicationQuit()
    	{
    		
    	}
		
		private void SendPlanetsDataChangedEvent()
		{
			// The null check skips raising when nothing has subscribed.
			if(OnPlanetTableChangedEvent != null)
			OnPlanetTableChangedEvent();
		}
		
		
		//Clear Planets table data.
		public void ClearPlanetsData()
		{
			// Raises no change event, unlike the other planet writes.
			SQLiteQuery queryReq = new SQLiteQuery(database, _deleteAllPlanetQuery);
			queryReq.Step();
			queryReq.Release();
		}
		
		//Reload full Planets Table
		public void ReloadPlanetsData(List<DBPlanet> planets)
		{
			// Rows are upserted rather than cleared first, so planets missing from the list stay
			// in the table, and null entries are skipped. Each SetOrUpdatePlanet call raises the
			// change event too: for 3 planets, listeners hear it 4 times, once per planet and once
			// at the end.
			for(int i = 0; i < planets.Count; ++i)
			{
				DBPlanet planet = planets[i];
				if(planet != null) SetOrUpdatePlanet(planet);
			}
			
			SendPlanetsDataChangedEvent();
		}
		
		private void AddPlanet(DBPlanet planet)
		{
			// Bind order matches the column list of _insertPlanetQuery, and the bool is stored as
			// 0 or 1.
			SQLiteQuery queryReq = new SQLiteQuery(database, _insertPlanetQuery);
			queryReq.Bind (planet.Id);
			queryReq.Bind (planet.SolarSystemId);
			queryReq.Bind (planet.Name);
			queryReq.Bind (planet.Level);
			queryReq.Bind ((int)planet.PlanetType);
			queryReq.Bind (planet.PresetNumber);
			queryReq.Bind (Convert.ToInt32(planet.Captured));
			
			queryReq.Step();
			queryReq.Release();
		}
		
		private void UpdatePlanet(DBPlanet planet)
		{
			// SET values are bound first and the key pair last, matching the placeholders of
			// _updateByIdPlanetQuery.
			SQLiteQuery queryReq = new SQLiteQuery(database, _updateByIdPlanetQuery);
			
			queryReq.Bind (planet.Name);
			queryReq.Bind (planet.Level);
			queryReq.Bind ((int)planet.PlanetType);
			queryReq.Bind (planet.PresetNumber);
			queryReq.Bind (Convert.ToInt32(planet.Captured));
			queryReq.Bind (planet.Id);
			queryReq.Bind (planet.SolarSystemId);
			
			queryReq.Step();
			queryReq.Release();
		}
		
		private bool IsPlanetExistInDB(DBPlanet planet)
		{
			// With no matching row the loop never runs and answer stays false; with a match, the
			// integer column named 1 decides it.
			SQLiteQuery exists = new SQLiteQuery(database, _existPlanetQuery);
			exists.Bind(planet.Id);
			exists.Bind(planet.SolarSystemId);

			bool answer = false;
			while(exists.Step())
			{
				answer = Convert.ToBoolean(exists.GetInteger("1"));
			}
			exists.Release();
			
			return answer;
		}
		
		public void SetOrUpdatePlanet(DBPlanet planet)
		{
			// Upsert in two statements, an existence check followed by an update or an insert; the
			// change event is raised on either path.
			bool exist = IsPlanetExistInDB(planet);
			if(exist)
			{
				UpdatePlanet(planet);
			}
			else
			{
				AddPlanet(planet);
			}
			SendPlanetsDataChangedEvent();
		}
		
		public void UpdatePlanetType(int planetId, int systemId, PlanetType planetType)
		{
			// The change event is raised even when no row matches the key pair and nothing
			// changes.
			SQLiteQuery queryReq = new SQLiteQuery(database, _updateTypePlanetQuery);
			queryReq.Bind ((int)planetType);
			queryReq.Bind (planetId);
			queryReq.Bind (systemId);
			queryReq.Step();
			queryReq.Release();
			SendPlanetsDataChangedEvent();
		}

		public void UpdatePlanetLevel(int planetId, int systemId, int planetLevel)
		{
			SQLiteQuery queryReq = new SQLiteQuery(database, _updateLevelPlanetQuery);
			queryReq.Bind (planetLevel);
			queryReq.Bind (planetId);
			queryReq.Bind (systemId);
			queryReq.Step();
			queryReq.Release();
			SendPlanetsDataChangedEvent();
		}

		public void UpdatePlanetCaptured(int planetId, int systemId, bool captured)
		{
			SQLiteQuery queryReq = new SQLiteQuery(database, _updateCapturedFlagPlanetQuery);
			queryReq.Bind (Convert.ToInt32(captured));
			queryReq.Bind (planetId);
			queryReq.Bind (systemId);
			queryReq.Step();
			queryReq.Release();
			SendPlanetsDataChangedEvent();
		}
		
		public int CountPlanetCaptured()
		{
			// Returned unchanged only if the query yields no row; otherwise the last row's count
			// column replaces it.
			int count = 666;
			SQLiteQuery queryReq = new SQLiteQuery(database, _countCaptured);
			queryReq.Bind (1);	//true

			while(queryReq.Step())
			{
				count = queryReq.GetInteger("count");
			}
			queryReq.Release();
			
			Debug.Log("Captured - " + count);

			return count;
		}
		
		
		#endregion
		
		#region SolarSystemTableInteractions
				private void SendSolarSystemsDataChangedEvent()
		{
			if(OnSolarSystemTableChangedEvent != null)
				OnSolarSystemTableChangedEvent();
		}
		
		//Clear SolarSystems table data.
		public void ClearSolarSystemsData()
		{
			// Raises no event by itself; ReloadSolarSystemsData raises one after refilling the
			// table.
			SQLiteQuery queryReq = new SQLiteQuery(database, _deleteAllSolarSystemQuery);
			queryReq.Step();
			queryReq.Release();
		}
		
		//Reload full SolarSystems Table
		public void ReloadSolarSystemsData(List<DBSolarSystem> solarSystems)
		{
			// Unlike ReloadPlanetsData, the table is emptied and every entry inserted, so systems
			// missing from the list disappear. The list must hold no null entries, since
			// AddSolarSystem reads each entry's fields. AddSolarSystem raises nothing, so
			// listeners hear exactly one event at the end.
			ClearSolarSystemsData();
			Debug.Log("Solar sys count - " + solarSystems.Count);

			for(int i = 0; i < solarSystems.Count; ++i)
			{
				var solarSystem = solarSystems[i];
				AddSolarSystem(solarSystem);
			}
			
			SendSolarSystemsDataChangedEvent();
		}

		public void UpdateSolarSystemsData(List<DBSolarSystem> solarSystems)
		{
			// Only rows whose Id already exists are changed; systems not yet in the table are not
			// inserted. Null entries are skipped, and one event is raised at the end.
			Debug.Log("Solar sys count - " + solarSystems.Count);

			for(int i = 0; i < solarSystems.Count; ++i)
			{
				var solarSystem = solarSystems[i];
				if(solarSystem != null) UpdateSolarSystem(solarSystem);
			}
			
			SendSolarSystemsDataChangedEvent();
		}
		
		private void AddSolarSystem(DBSolarSystem solarSystem)
		{
			// Bind order matches the column list of _insertSolarSystemQuery, with both flags
			// stored as 0 or 1.
			SQLiteQuery queryReq = new SQLiteQuery(database, _insertSolarSystemQuery);
			queryReq.Bind (solarSystem.Id);
			queryReq.Bind (solarSystem.Name);
			queryReq.Bind (Convert.ToInt32(solarSystem.IsCanBuy));
			queryReq.Bind (Convert.ToInt32(solarSystem.IsOpen));
			queryReq.Bind (solarSystem.Price);
			
			queryReq.Step();
			queryReq.Release();
		}
		
		private void UpdateSolarSystem(DBSolarSystem solarSystem)
		{
			// Id is bound last because it fills the WHERE placeholder.
			SQLiteQuery queryReq = new SQLiteQuery(database, _updateByIdSolarSystemQuery);
			
			queryReq.Bind (solarSystem.Name);
			queryReq.Bind (Convert.ToInt32(solarSystem.IsCanBuy));
			queryReq.Bind (Convert.ToInt32(solarSystem.IsOpen));
			queryReq.Bind (solarSystem.Price);
			queryReq.Bind (solarSystem.Id);
			
			queryReq.Step();
			queryReq.Release();
		}
		
		private bool IsSolarSystemExistInDB(DBSolarSystem solarSystem)
		{
			SQLiteQuery exists = new SQLiteQuery(database, _existSolarSystemQuery);
			exists.Bind(solarSystem.Id);

			bool answer = false;
			while(exists.Step())
			{
				answer = Convert.ToBoolean(exists.GetInteger("1"));
			}
			exists.Release();
			
			return answer;
		}
		
		public void SetOrUpdateSolarSystem(DBSolarSystem solarSystem)
		{
			// Same two-step upsert as planets, keyed by Id alone, and raising the change event
			// either way.
			bool exist = IsSolarSystemExistInDB(solarSystem);
			if(exist)
			{
				UpdateSolarSystem(solarSystem);
			}
			else
			{
				AddSolarSystem(solarSystem);
			}
			SendSolarSystemsDataChangedEvent();
		}

		public void UpdateSolarSystemOpenStatus(int solarSystemId, bool isOpen)
		{
			SQLiteQuery queryReq = new SQLiteQuery(database, _updateOpenStatusSolarSystemQuery);
			queryReq.Bind (Convert.ToInt32(isOpen));
			queryReq.Bind (solarSystemId);
			queryReq.Step();
			queryReq.Release();
			SendSolarSystemsDataChangedEvent();
		}

		public void UpdateSolarSystemIsCanBuyStatus(int solarSystemId, bool isCanBuy)
		{
			SQLiteQuery queryReq = new SQLiteQuery(database, _updateIsCanBuyStatusSolarSystemQuery);
			queryReq.Bind (Convert.ToInt32(isCanBuy));
			queryReq.Bind (solarSystemId);
			queryReq.Step();
			queryReq.Release();
			SendSolarSystemsDataChangedEvent();
		}
		
		#endregion
		
		#region StorageTableInteractions
		
		private bool IsStorageExist()
		{
			// Checks for the fixed single storage row, returning false when it is absent.
			SQLiteQuery exists = new SQLiteQuery(database, _existStorageQuery);
			bool answer = false;
			while(exists.Step())
			{
				answer = Convert.ToBoolean(exists.GetInteger("1"));
			}
			exists.Release();
			
			return answer;
		}
		
		private void CreateStorageIfNotExist()
		{
			bool isExist = IsStorageExist();
			if(!isExist)
			{
				// Inserts the single storage row with only its Id set; the SID update query needs
				// this row to exist.
				SQLiteQuery queryReq = new SQLiteQuery(database, _createStorageQuery);
				queryReq.Step();
				queryReq.Release();
			}
		}
		
		#endregion
		
		#region RequestsTableInteractions
		
		//delete request from Request Table
		public void DeleteRequest(NetworkLayer.NWRequest request)
		{
			// Deletes by UniqueID; a request that is not stored leaves the table unchanged.
			SQLiteQuery queryReq = new SQLiteQuery(database, _deleteRequestByUniqueIDQuery);
			queryReq.Bind(request.UniqueID);
			queryReq.Step();
			queryReq.Release(); 	
		}
		
		//Clear Requests table data.
		public void ClearRequestTableData()
		{
			SQLiteQuery queryReq = new SQLiteQuery(database, _deleteAllRequestQuery);
			queryReq.Step();
			queryReq.Release();
		}
		
		//Set new request into Request Table
		public void SetRequest(NetworkLayer.NWRequest request)
		{
			// Reads the data form from request.RequestData, so RequestData must not be null. The
			// request type is stored as its int value, which GetRequest casts back.
			SQLiteQuery queryReq = new SQLiteQuery(database, _insertRequestQuery);
			queryReq.Bind (request.URL);
			string dataForm =  request.RequestData.RequestDataForm;
			queryReq.Bind (dataForm);
			queryReq.Bind((int)request.RequestType);
			queryReq.Bind (request.Method);
			queryReq.Bind (request.UniqueID);
			
			queryReq.Step();
			queryReq.Release();
		}
		
		//Update request into Request Table
		public void UpdateRequest(NetworkLayer.NWRequest request)
		{
			// A request that is not already stored matches no row, so nothing is written.
			SQLiteQuery queryReq = new SQLiteQuery(database, _updateRequestQuery);
			
			queryReq.Bind (request.URL);
			string dataForm =  request.RequestData.RequestDataForm;
			queryReq.Bind (dataForm);
			queryReq.Bind((int)request.RequestType);
			queryReq.Bind (request.Method);
			queryReq.Bind (request.UniqueID);
			
			queryReq.Step();
			queryReq.Release();
		}
		
		//check in Requests Table if this request exist
		public bool IsRequestExist(NetworkLayer.NWRequest request)
		{
			SQLiteQuery exists = new SQLiteQuery(database, _existRequestQuery);
			exists.Bind(request.UniqueID);

			bool answer = false;
			while(exists.Step())
			{
				answer = Convert.ToBoolean(exists.GetInteger("1"));
			}
			exists.Release();
			
			return answer;
		}
		
		//if request doesnt exist - set new request into Request Table, else - update existing request
		public void SetOrUpdateRequest(NetworkLayer.NWRequest request)
		{
			// No change event is raised for request-table writes.
			bool exist = IsRequestExist(request);
			if(exist)
			{
				UpdateRequest(request);
			}
			else
			{
				SetRequest(request);
			}
		}
		
		public void UpdateSIDInAllRequsets(string newSID)
		{
			// Each row's form is rewritten by a separate UPDATE, issued while this SELECT is still
			// being stepped. Each update query is released before the next row is read.
			SQLiteQuery queryReq = new SQLiteQuery(database, _getAllUniqueIDAndDataFormsRequestQuery);
			
			while(queryReq.Step())
			{
				string uniqueId = queryReq.GetString(DBConstants.RequestUniqueID);
				string dataForm = queryReq.GetString(DBConstants.RequestDataForm);
				// For a stored form {"SID":"old","a":1} and newSID abc, the form written back
				// carries SID abc with the other keys kept.
				string replacedDataForm = ReplaceSIDInJSONString(dataForm, newSID);
				
				SQLiteQuery updateQueryReq = new SQLiteQuery(database, _updateDataFormForUniqueIDRequestQuery);
				updateQueryReq.Bind (replacedDataForm);
				updateQueryReq.Bind (uniqueId);
			
				updateQueryReq.Step();
				updateQueryReq.Release();
			}
			
			queryReq.Release();
		}
		
		private string ReplaceSIDInJSONString(string jsonDataForm, string newSID)
		{
			// The form is logged before and after the change only in debug builds.
			if(Debug.isDebugBuild)
			{
				Debug.Log("DB!!! BEFORE CHANGED SID FORM: " + jsonDataForm);
			}

			JSONObject json = JSONObject.Parse(jsonDataForm);
			// Only forms that already carry an SID key receive the new value; no key is added to
			// forms without one.
			if(json.ContainsKey("SID"))
			{
				json.Add("SID", newSID);
			}
			
			string replacedDataForm = json.ToString();
			if(Debug.isDebugBuild)
			{
				Debug.Log("DB!!! CHANGED SID FORM: " + replacedDataForm);
			}

			return replacedDataForm;
		}

		//Get all DBPlanet objects from Database
		public List<DBPlanet> GetPlanetsList()
		{
			// An empty table yields an empty list, never null.
			List<DBPlanet> dbPlanetsList = new List<DBPlanet>();
			
			SQLiteQuery queryReq = new SQLiteQuery(database, _getAllPlanetsQuery);
			while(queryReq.Step())
			{
				int id = queryReq.GetInteger(DBConstants.PlanetId);
				int systemId = queryReq.GetInteger(DBConstants.PlanetSolarSystemId);
				string name = queryReq.GetString(DBConstants.PlanetName);
				int level = queryReq.GetInteger(DBConstants.PlanetLevel);
				PlanetType type = (PlanetType)queryReq.GetInteger(DBConstants.PlanetType);
				int number = queryReq.GetInteger(DBConstants.PresetNumber);
				bool captured = Convert.ToBoolean(queryReq.GetInteger(DBConstants.Captured));
					
				// The last two constructor arguments are passed as 0 for every planet read here.
				DBPlanet result = new DBPlanet(id, systemId, name, level, type, number, captured, 0, 0);
				dbPlanetsList.Add(result);
			}
			queryReq.Release();

			return dbPlanetsList;
		}
		
		public DBPlanet GetPlanetData(int id, int systemId)
		{			
			SQLiteQuery queryReq = new SQLiteQuery(database, _getPlanetByIdPlanetsQuery);
			queryReq.Bind(id);
			queryReq.Bind(systemId);
			// Returns the first matching row, releasing the query before the early return; with no
			// match the query is released and null is returned.
			while(queryReq.Step())
			{
				int idx = queryReq.GetInteger(DBConstants.PlanetId);
				int systemIdx = queryReq.GetInteger(DBConstants.PlanetSolarSystemId);
				string name = queryReq.GetString(DBConstants.PlanetName);
				int level = queryReq.GetInteger(DBConstants.PlanetLevel);
				PlanetType type = (PlanetType)queryReq.GetInteger(DBConstants.PlanetType);
				int number = queryReq.GetInteger(DBConstants.PresetNumber);
				bool captured = Convert.ToBoolean(queryReq.GetInteger(DBConstants.Captured));
					
				DBPlanet result = new DBPlanet(idx, systemIdx, name, level, type, number, captured, 0, 0);

				queryReq.Release();
				return result;
			
			}
			queryReq.Release();
			return null;
		}

		public List<DBSolarSystem> GetSolarSystemsList()
		{
			List<DBSolarSystem> dbSolarSystemsList = new List<DBSolarSystem>();
			
			SQLiteQuery queryReq = new SQLiteQuery(database, _getAllSolarSystemsQuery);
			while(queryReq.Step())
			{
				int id = queryReq.GetInteger(DBConstants.SolarSystermId);
				string name = queryReq.GetString(DBConstants.SolarSystermName);
				bool isCanBuy = Convert.ToBoolean(queryReq.GetInteger(DBConstants.SolarSystermCanBuyField));
				bool isOpen = Convert.ToBoolean(queryReq.GetInteger(DBConstants.SolarSystermOpenField));
				int price = queryReq.GetInteger(DBConstants.SolarSystermPriceField);

				DBSolarSystem result = new DBSolarSystem(id, name, isCanBuy, isOpen, price);
				dbSolarSystemsList.Add(result);
			}
			queryReq.Release();

			return dbSolarSystemsList;
		}
		
		//Get specific request from Request Table
		public NetworkLayer.NWRequest GetRequest(string uniqueID)
		{
			// These defaults remain when no row matches, so the method then returns an NWRequest
			// built from empty strings and the Simple type rather than null. IsRequestExist tells
			// the two cases apart.
			string url = string.Empty;
			string dataForm = string.Empty;
			NetworkLayer.NWRequestType type = NetworkLayer.NWRequestType.Simple;
			string method = string.Empty;
			string id = string.Empty;
			
			SQLiteQuery queryReq = new SQLiteQuery(database, _getRequestByUniqueIDQuery);
			queryReq.Bind(uniqueID);
			// If several rows share the UniqueID, the last one stepped wins.
			while(queryReq.Step())
			{
				url = queryReq.GetString(DBConstants.RequestURL);
				dataForm = queryReq.GetString(DBConstants.RequestDataForm);
				type = (NetworkLayer.NWRequestType)queryReq.GetInteger(DBConstants.RequestType);
				method = queryReq.GetString(DBConstants.RequestMethod);
				id = queryReq.GetString(DBConstants.RequestUniqueID);	
			}
			queryReq.Release();
			
			NetworkLayer.NWRequest request = new NetworkLayer.NWRequest(method, url, dataForm, type, id);

			return request;
		}
		
		//Get all requests from Database
		public List<NetworkLayer.NWRequest> GetRequestList()
		{
			List<NetworkLayer.NWRequest> requests = new List<NetworkLayer.NWRequest>();
			string url = string.Empty;
			string dataForm = string.Empty;
			NetworkLayer.NWRequestType type = NetworkLayer.NWRequestType.Simple;
			string method = string.Empty;
			string id = string.Empty;
			
			SQLiteQuery queryReq = new SQLiteQuery(database, _getRequestListQuery);
			// Builds one NWRequest per row in ascending Id order; an empty table gives an empty
			// list.
			while(queryReq.Step())
			{
				url = queryReq.GetString(DBConstants.RequestURL);
				dataForm = queryReq.GetString(DBConstants.RequestDataForm);
				type = (NetworkLayer.NWRequestType)queryReq.GetInteger(DBConstants.RequestType);
				method = queryReq.GetString(DBConstants.RequestMethod);
				id = queryReq.GetString(DBConstants.RequestUniqueID);
					
				NetworkLayer.NWRequest request = new NetworkLayer.NWRequest(method, url, dataForm, type, id);
				requests.Add(request);
			}
			queryReq.Release();

			return requests;
		}
		
		#endregion
		
		public void Close()
		{
			// Goes through the database property, so calling Close with no database first runs the
			// setup that creates and opens one.
			database.Close();
		}
	}
}
