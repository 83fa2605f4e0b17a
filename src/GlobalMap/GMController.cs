/*
 * Drives the 3D global map. On Start it restores system and planet state from the local map
 * database when the file exists, lays out debris and wormholes from the user data, hides the map
 * and asks the server to rebuild it. A click on the shown map picks, in order, a planet, debris, a
 * wormhole or a closed system and opens the matching menu, with one selection marker moved between
 * planets. ReInitMapSystems derives open and buyable flags from the investigated systems and
 * writes systems and planets back to the database, while UpdateMap polls the server on the timer
 * that SetTimer sets.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using DataLayer;
using NetworkLayer;
using UnityEngine;

namespace GlobalMap
{
	public class GMController : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake; other map code reaches the controller through this field.
		/// </summary>
		public static GMController instanse;

		public GameObject moveContainer;
		public PlanetMenu3D planetMenu;
		public WormHolesContainer wormHolesContainer;
		public GameObject[] debrisPos;
		public List<GMSolarSystemController> _allSolarSystems = new List<GMSolarSystemController>();
		public int prefabAmount = 1;
		public bool mapJournalOpen;
		public NWManagerProxy _managerProxy;

		private Camera mapCamera;
		private MapHandlerScript mapHandler;
		private DatabaseManager store;
		private GameObject selection;

		void Awake()
		{
			instanse = this;
			mapCamera = GetComponent<Camera>();
			store = MonoSingleton<DatabaseManager>.Instance;
			if (_allSolarSystems.Count == 0)
			{
				// An empty inspector list is filled from moveContainer's children, inactive ones
				// included.
				_allSolarSystems.AddRange(moveContainer.GetComponentsInChildren<GMSolarSystemController>(true));
			}
			for (int i = 0; i < _allSolarSystems.Count; i++)
			{
				// Ids are list positions, and stored records, investigated numbers and the open
				// request all index systems by them, so the order of the children fixes the ids.
				_allSolarSystems[i].Id = i;
			}
		}

		IEnumerator Start()
		{
			_managerProxy = MonoSingleton<NWManagerProxy>.Instance;
			mapHandler = FindObjectOfType<MapHandlerScript>();
			// Without a database file the stored state is skipped and the map keeps its scene
			// state.
			if (store.IsDatabaseExist(Path.Combine(Application.persistentDataPath, DBConstants.kDBPersistentPath)))
			{
				LoadMapFromStore();
			}
			InitDebris();
			InitWormHoles();
			moveContainer.SetActive(false);
			yield return null;
			_managerProxy.RecreateGlobalMapFromScratch();
			if (EffectManager.GetInstance() != null)
			{
				EffectManager.GetInstance().InitAllEffects();
			}
		}

		void LoadMapFromStore()
		{
			foreach (DBSolarSystem system in store.GetSolarSystemsList())
			{
				// Record ids must lie within the system list and within each system's planets
				// array, or the lookup throws.
				_allSolarSystems[system.Id].SolarSystemData.ChangeOpenStatus(system.IsOpen);
				_allSolarSystems[system.Id].SolarSystemData.ChangeIsCanBuyStatus(system.IsCanBuy);
			}
			foreach (DBPlanet planet in store.GetPlanetsList())
			{
				_allSolarSystems[planet.SolarSystemId].planets[planet.Id].SetNewDataAndCreatePlanetUI(planet);
			}
		}

		void InitDebris()
		{
			DebrisInfoAdapter debris = AdaptersManager.Instance().Debris;
			for (int i = 0; i < debrisPos.Length; i++)
			{
				GMDebrisController debrisControll = debrisPos[i].GetComponent<GMDebrisController>();
				debrisControll.CancelGathering();
				// Slot i shows debris entry i, so with three slots and two entries the third slot
				// is hidden. Gathering is cancelled first so that a slot shown again does not run
				// two repeating effects.
				bool shown = debris != null && debris.debrisInfo != null && i < debris.debrisInfo.Count;
				debrisPos[i].SetActive(shown);
				if (shown)
				{
					debrisControll.info = debris.debrisInfo[i];
					if (debrisControll.info.remTime > 0)
					{
						debrisControll.StartGathering();
					}
				}
			}
		}

		void InitWormHoles()
		{
			bool[] wormHoles = AdaptersManager.Instance().InitialInfo.wormHoles;
			// Old wormholes are removed, then one is made for each true flag at its index: [false,
			// true, true] makes wormholes 1 and 2.
			wormHolesContainer.DeleteAllWormHoles();
			for (int i = 0; i < wormHoles.Length; i++)
			{
				if (wormHoles[i])
				{
					wormHolesContainer.InitWormHole(i);
				}
			}
		}

		public void SetTimer(int seconds)
		{
			// Cancelling first keeps at most one refresh pending, and each call restarts the
			// countdown.
			CancelInvoke("UpdateMap");
			Invoke("UpdateMap", seconds);
		}

		void UpdateMap()
		{
			_managerProxy.SendGetChangePlanetListRequest(GetMapInfoSuccessfully);
		}

		public void GetMapInfoSuccessfully(NWRequest request)
		{
			LocalEventSaves.WriteMapEventsToFile(UniverseSystemInfo.mapPirateEvents);
			LocalEventSaves.WriteBaseEventsToFile(UniverseSystemInfo.mapOpponentEvents);
		}

		public void ReInitMapSystems()
		{
			List<int> investigated = AdaptersManager.Instance().mapInfo_AA.investigatedSystemNumbers;
			// The Common8 research bonus, truncated to int, bounds how far buyable systems reach.
			int canBuyArea = (int)AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common8, UniverseSystemInfo.researchsLevels[ResearchType.Common8]).bonus;
			List<DBSolarSystem> systems = new List<DBSolarSystem>();
			List<DBPlanet> planets = new List<DBPlanet>();
			for (int i = 0; i < _allSolarSystems.Count; i++)
			{
				DBSolarSystem system = _allSolarSystems[i].SolarSystemData;
				if (system != null)
				{
					system.ChangeOpenStatus(investigated.Contains(i));
					// System i is open when it is investigated, and buyable when i - 1 is
					// investigated and i < canBuyArea. With investigated {0, 1} and canBuyArea 3,
					// system 2 is buyable and system 3 is not.
					system.ChangeIsCanBuyStatus(investigated.Contains(i - 1) && i < canBuyArea);
					systems.Add(system);
				}
				foreach (GMPlanetController planet in _allSolarSystems[i].planets)
				{
					// Planets without data are not written.
					if (planet.PlanetData != null)
					{
						planets.Add(planet.PlanetData);
					}
				}
			}
			// The store is reloaded from the full lists, then the captured count is read back from
			// it.
			store.ReloadSolarSystemsData(systems);
			store.ReloadPlanetsData(planets);
			UniverseSystemInfo.CapturedPlanetAmount = store.CountPlanetCaptured();
		}

		public void Show_Hide_Map()
		{
			// Closing also reinitialises the effects; opening lays out the debris again so the
			// gathering state matches the current data.
			if (moveContainer.activeSelf)
			{
				CloseMap();
				if (EffectManager.GetInstance() != null)
				{
					EffectManager.GetInstance().InitAllEffects();
				}
			}
			else
			{
				InitDebris();
				moveContainer.SetActive(true);
				mapHandler.AddJournalButton();
			}
		}

		public void Hide_Map()
		{
			if (moveContainer.activeSelf)
			{
				CloseMap();
			}
		}

		void CloseMap()
		{
			CloseMenus();
			if (mapJournalOpen)
			{
				mapHandler.RemoveJournal();
			}
			else
			{
				mapHandler.RemoveJournalButton();
			}
			moveContainer.SetActive(false);
		}

		void CloseMenus()
		{
			planetMenu.SetPlanetMenu(false, null);
			planetMenu.SetSystemMenu(false, null);
			planetMenu.SetDebrisMenu(false, null);
			planetMenu.SetWormHoleMenu(false, null);
			planetMenu.SetMapEventMenu(false, null);
			if (selection != null)
			{
				selection.SetActive(false);
			}
		}

		void Update()
		{
			RaycastHit hit;
			// Acts only on a left-button press while the map is shown and the ray hits
			// planetMenu.maskForPlanet.
			if (!moveContainer.activeSelf || !Input.GetMouseButtonDown(0) ||
				!Physics.Raycast(mapCamera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, planetMenu.maskForPlanet))
			{
				return;
			}
			// A click closes an open journal and puts its button back.
			if (mapJournalOpen)
			{
				mapHandler.RemoveJournal();
				mapHandler.AddJournalButton();
			}
			Transform target = hit.collider.transform;
			GMPlanetController planet = target.GetComponentInParent<GMPlanetController>();
			GMDebrisController debris = target.GetComponentInParent<GMDebrisController>();
			WormHoleController wormHole = target.GetComponentInParent<WormHoleController>();
			GMSolarSystemController system = target.GetComponentInParent<GMSolarSystemController>();
			// A planet wins over debris, wormholes and systems, since a planet inside a system
			// finds both controllers among its parents.
			if (planet != null)
			{
				// While the tutorial points at the current planet, only a click on the planet
				// already holding the selection marker counts, and that click calls
				// ScriptRevengeTutorial(5).
				if (TutorialBuildingManager.curBtn == TutorButtons.CurPlanet)
				{
					if (selection == null || selection.transform.parent != planet.transform)
					{
						return;
					}
					TutorialBuildingManager.manager.ScriptRevengeTutorial(5);
				}
				SelectCurPlanet(planet.transform);
				return;
			}
			CloseMenus();
			if (debris != null)
			{
				planetMenu.SetDebrisMenu(true, debris.info);
			}
			else if (wormHole != null)
			{
				planetMenu.SetWormHoleMenu(true, wormHole.wormHoleData);
			}
			else if (system != null && system.SolarSystemData != null && !system.SolarSystemData.IsOpen)
			{
				if (system.SolarSystemData.IsCanBuy)
				{
					planetMenu.SetSystemMenu(true, system);
				}
				else
				{
					planetMenu.SetSelectedSystemMenu(true, system);
				}
			}
		}

		public void SelectCurPlanet(Transform target)
		{
			CloseMenus();
			CentreCamera(target);
			// The marker is made once from selectPref and then reused; with no prefab there is no
			// marker, but the planet menu still opens.
			if (selection == null && planetMenu.selectPref != null)
			{
				selection = Instantiate(planetMenu.selectPref) as GameObject;
			}
			if (selection != null)
			{
				selection.SetActive(true);
				selection.transform.position = target.position;
				// Parenting to the planet makes the marker follow it and lets the tutorial check
				// in Update see which planet holds it.
				selection.transform.parent = target;
			}
			planetMenu.SetPlanetMenu(true, target.GetComponent<GMPlanetController>().PlanetData);
		}

		public void CentringCameraOnPlanet(MapEvent mapEvent)
		{
			CloseMenus();
			// The event's system and planet numbers index the lists directly.
			CentreCamera(_allSolarSystems[mapEvent.systemNumber].planets[mapEvent.planetNumber].transform);
			planetMenu.SetMapEventMenu(true, mapEvent);
		}

		void CentreCamera(Transform target)
		{
			Vector3 shift = target.position - transform.position;
			// Moves the camera only across its view plane: the part of the offset along forward is
			// removed, so the target ends up on the view axis at the same depth. With forward
			// (0,0,1), the camera at (0,0,-10) and the target at (3,2,5), the offset (3,2,15)
			// loses (0,0,15) and the camera moves to (3,2,-10).
			transform.position += shift - transform.forward * Vector3.Dot(shift, transform.forward);
		}
	}
}
