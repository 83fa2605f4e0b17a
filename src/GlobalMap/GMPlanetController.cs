/*
 * A map planet stays hidden until it gets a database record, and setting the record activates it;
 * PlanetData stays null for planets that are never filled.
 */
using DataLayer;
using UnityEngine;

namespace GlobalMap
{
	public class GMPlanetController : MonoBehaviour
	{
		public int prefabNumber;
		public Color planetColor = Color.white;
		public int planetTexNumber;

		private DBPlanet planetData;

		public DBPlanet PlanetData
		{
			get { return planetData; }
		}

		void Awake()
		{
			if (planetData == null)
			{
				gameObject.SetActive(false);
			}
		}

		public void SetNewDataAndCreatePlanetUI(DBPlanet planet)
		{
			planetData = planet;
			gameObject.SetActive(true);
		}
	}
}
