/*
 * Turns server JSON into game state. UnpackChangePlanetsData deserializes a map update with
 * LitJson, pushes each planet into the scene's GMController, puts the map events at the front of
 * the event lists, updates scan achievements and saves the server time. UnpackScoutPlanetData
 * parses with Boomlagoon and branches on planet type, but only if HandleInternalError lets it
 * continue.
 */
using UnityEngine;
using DataLayer;
using Boomlagoon.JSON;

namespace NetworkLayer
{
	public class NWDataUnpacker
	{
		public NWDataUnpacker()
		{
		}
		
		public void UnpackGlobalMapData(string dataString)
		{
			UnpackChangePlanetsData (dataString);
		}

		public void UnpackScoutPlanetData(string dataString)
		{
			JSONObject response = JSONObject.Parse (dataString);
			
			bool isInternalError = HandleInternalError(response);
			
			// HandleInternalError returns false only when it has already acted on the response, so
			// parsing stops here.
			if(!isInternalError) {
				return;
			}

			PlanetType planetType = (PlanetType)(int)response.GetNumber("planetTypeInt");

			switch (planetType)
			{
				case PlanetType.Player:
					break;
				case PlanetType.NPC:
					UnpackNPCPlanetData(response);
					break;
				case PlanetType.Opponent:
					break;
				case PlanetType.Boss:
					break;
				case PlanetType.SpecialEvent:
					break;
				case PlanetType.ResourceBase:
					break;
			}
		}

		void UnpackNPCPlanetData(JSONObject jsonObject)
		{
			int presetNumber = (int) jsonObject.GetNumber("presetNumber");
		}

		public void UnpackOpenSolarSystemValidationData(string dataString)
		{
		}
	
	
		//------------------unpacking----------------------
		public void UnpackChangePlanetsData(string dataString)
		{
			AdaptersManager.Instance().mapInfo_AA = LitJson.JsonMapper.ToObject<MapInfoAdapter>(dataString);
			MapInfoAdapter mapInfo = AdaptersManager.Instance().mapInfo_AA;
			GlobalMap.GMController contr = UnityEngine.Object.FindObjectOfType(typeof(GlobalMap.GMController)) as GlobalMap.GMController;
			
			// A zero or negative interval leaves the controller's timer unchanged.
			if(mapInfo.nearestMapUpdateIntervalSeconds > 0)
			{
				contr.SetTimer(mapInfo.nearestMapUpdateIntervalSeconds);
			}

			for(int i = 0; i < mapInfo.userMap.Count; ++i) 
			{
				DataLayer.DBPlanet planet = new DataLayer.DBPlanet(mapInfo.userMap[i].planetNumber, mapInfo.userMap[i].systemNumber, mapInfo.userMap[i].inhabitantName, mapInfo.userMap[i].inhabitantLevel, (DataLayer.PlanetType)mapInfo.userMap[i].planetTypeInt, mapInfo.userMap[i].presetNumber, mapInfo.userMap[i].captured, mapInfo.userMap[i].timeToChangeOpponent, 0);
				contr._allSolarSystems[planet.SolarSystemId].planets[planet.Id].SetNewDataAndCreatePlanetUI(planet);
				// The prefab is spread by position. Example: system 2, planet 3 with prefabAmount
				// 4 gives (2*5+3)%4 = 1.
				contr._allSolarSystems[planet.SolarSystemId].planets[planet.Id].prefabNumber = (planet.SolarSystemId * 5 + planet.Id) % contr.prefabAmount;
			}

			contr.ReInitMapSystems();

			if(mapInfo.planetRestoreEvents != null && mapInfo.planetRestoreEvents.Count > 0)
			{
				// New events go ahead of those already in the shared lists.
				UniverseSystemInfo.mapPirateEvents.InsertRange(0, mapInfo.planetRestoreEvents);
			}

			if(mapInfo.opponentMapEvents != null && mapInfo.opponentMapEvents.Count > 0)
			{
				UniverseSystemInfo.mapOpponentEvents.InsertRange(0, mapInfo.opponentMapEvents);
			}
			
			// Progress is set only while fewer than 9 systems have been investigated.
			if(mapInfo.investigatedSystemNumbers.Count < 9)
			{
				MyClasses.AchievementManager.achieveManager.SetProgressToAchievement(MyClasses.AchievementType.Scan3Systems, mapInfo.investigatedSystemNumbers.Count);
				MyClasses.AchievementManager.achieveManager.SetProgressToAchievement(MyClasses.AchievementType.Scan7Systems, mapInfo.investigatedSystemNumbers.Count);
			}
			
			PlayerPrefs.SetString ("ChangeMap_"+UniverseSystemInfo.UID, mapInfo.currentservertime);
		}
	
		
		/// <summary>
		/// Returns true when the caller should continue: there is no errorType key, or the type is
		/// not handled here. For MapUpdatedForAnotherUser it starts a full map rebuild and returns
		/// false.
		/// </summary>
		public bool HandleInternalError(JSONObject response)
		{
			int numberOfErrorType = 0;
			if(response.ContainsKey("errorType")) {
				numberOfErrorType = (int) response.GetNumber("errorType");
			} else {
				return true;
			}
			
			switch(numberOfErrorType) {
				case (int)ErrorType.MapUpdatedForAnotherUser:
					MonoSingleton<NWManagerProxy>.Instance.RecreateGlobalMapFromScratch();
					return false;
			}
			
			return true;
		}
	}
}
