/*
 * Holds one map solar system's record and planets. Its buy UI shows only while the system is
 * closed, buyable and not hidden through ShowHiden_UI. It is opened through a blocking server
 * request, and a successful reply pays the price and rebuilds the map flags.
 */
using System.Collections.Generic;
using DataLayer;
using NetworkLayer;
using UnityEngine;

namespace GlobalMap
{
	public class GMSolarSystemController : MonoBehaviour
	{
		public DBSolarSystem SolarSystemData;
		public GameObject systemUI;
		public GMPlanetController[] planets;
		public int Id;

		private bool uiShown = true;

		void Awake()
		{
			if (planets == null || planets.Length == 0)
			{
				planets = GetComponentsInChildren<GMPlanetController>(true);
			}
		}

		void Start()
		{
			if (SolarSystemData != null)
			{
				// The handler is subscribed only when data is set at Start, and OnDestroy removes
				// the same handler.
				SolarSystemData.OnSolarSystemDataChangedEvent += UpdateSystemUI;
			}
			UpdateSystemUI();
		}

		void OnDestroy()
		{
			if (SolarSystemData != null)
			{
				SolarSystemData.OnSolarSystemDataChangedEvent -= UpdateSystemUI;
			}
		}

		public void ShowHiden_UI(bool show)
		{
			uiShown = show;
			UpdateSystemUI();
		}

		void UpdateSystemUI()
		{
			if (systemUI != null)
			{
				systemUI.SetActive(uiShown && SolarSystemData != null && !SolarSystemData.IsOpen && SolarSystemData.IsCanBuy);
			}
		}

		public void SendOpenValidationRequest()
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			data.Add("userId", UniverseSystemInfo.UID);
			data.Add("systemNumber", Id.ToString());
			// Sends the user id and this system's list position as systemNumber.
			MonoSingleton<NWManagerProxy>.Instance._networkManager.SendRequest(NWAPIConstants.OpenSolarSystemValidationAPI, data, NWRequestType.Block, OpenValidationSuccessfully);
		}

		void OpenValidationSuccessfully(NWRequest request)
		{
			MonoSingleton<NWManagerProxy>.Instance._networkManager._dataUnpacker.UnpackOpenSolarSystemValidationData(request.Response.Text);
			// Stored R1 pays first and coins cover the rest: a price of 500 with 300 stored costs
			// the coin value of 200, and storage is then clamped from -200 to 0.
			int shortfall = SolarSystemData.Price - (int)EntityManager.GetInstance().TotalR1InStorages;
			if (shortfall > 0)
			{
				EntityManager.GetInstance().TotalCoins -= Converter.ResourceToCredit(shortfall);
			}
			EntityManager.GetInstance().TotalR1InStorages -= SolarSystemData.Price;
			AdaptersManager.Instance().mapInfo_AA.investigatedSystemNumbers.Add(Id);
			GMController.instanse.ReInitMapSystems();
		}
	}
}
