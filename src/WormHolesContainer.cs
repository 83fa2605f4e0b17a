/*
 * Places wormhole objects on the map and removes them. InitWormHole picks a spawn point from the
 * day of the month and flags the solar system at that index plus one as a black hole. It then
 * instantiates the prefab with a WormHoleController that records the number, the spawn index and a
 * random localized name. The delete methods read that spawn index back to clear the same system's
 * flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WormHolesContainer : MonoBehaviour
{
	//координаты будущих червоточин
	public Transform[] wormHoles;

	public GameObject wormHolePrefab;

	public GameObject[] currentWormHoles;

	public List<string> firstName;

	public List<string> secondName;
	//инитим червоточину.
	public void InitWormHole(int wormHoleNumber)
	{
		int wormHolesCount = AdaptersManager.Instance().InitialInfo.wormHoles.Length;

		// The slot array is sized only when it is missing or empty, so wormHoleNumber must stay
		// below that first count.
		if (currentWormHoles == null || currentWormHoles.Length == 0)
			currentWormHoles = new GameObject[wormHolesCount];

		// For example, 5 spawn points and 2 wormholes give maximum 4, so on day 17 wormhole 1 gets
		// (17+1)%4 = 2; an empty wormHoles array makes maximum 0, and the modulo then throws.
		int maximum = Mathf.Clamp(wormHoles.Length, 0, 2 + wormHolesCount);

		//определяем рандомное место для червоточины каждый день
		int randomHole = (DateTime.Now.Day + wormHoleNumber)%maximum;

		//Ставим черную дыру в выбранной звездной системе
			GlobalMap.GMController.instanse._allSolarSystems [randomHole+1].SolarSystemData.ChangeBlackHoleStatus (true);
      
		currentWormHoles[wormHoleNumber] = Instantiate(wormHolePrefab,
		                                               wormHoles[randomHole].transform.position,wormHoles[randomHole].transform.rotation) as GameObject;

		// GetComponent returns the first WormHoleController on the object, which is the one just
		// added unless the prefab already carries one.
		currentWormHoles [wormHoleNumber].AddComponent<WormHoleController> ();
		WormHoleController WHC = currentWormHoles [wormHoleNumber].GetComponent<WormHoleController> ();
		WHC.wormHoleData = new WormHoleData ();
		WHC.wormHoleData.wormHoleNumber = wormHoleNumber;
		WHC.wormHoleData.placeForHoleNum = randomHole;
		WHC.wormHoleData.holeName = GenerateName ();
		
		// Assigning parent keeps the world position, so the object stays at the random spawn point
		// while it sits under the transform matching wormHoleNumber.
		currentWormHoles [wormHoleNumber].transform.parent = wormHoles[wormHoleNumber].transform;
		
	}
	private string GenerateName()
	{
		string resultName = string.Empty;
		// The name stays empty unless both lists have entries; otherwise two translated terms,
		// each drawn from a random index below Count, are joined with no separator.
		if (firstName != null && firstName.Count > 0 && secondName != null && secondName.Count > 0)
		{
			resultName = resultName + I2.Loc.LocalizationManager.GetTermTranslation("WormholeNames/"+firstName[UnityEngine.Random.Range(0, firstName.Count)], false) + I2.Loc.LocalizationManager.GetTermTranslation("WormholeNames/"+secondName[UnityEngine.Random.Range(0, secondName.Count)], false);
		}
		return resultName;
	}
	//удаляем червоточину
	public void DeleteWormHole(int wormHoleNumber)
	{
		int pholenum = currentWormHoles [wormHoleNumber].GetComponent<WormHoleController> ().wormHoleData.placeForHoleNum;
		GlobalMap.GMController.instanse._allSolarSystems [pholenum + 1].SolarSystemData.ChangeBlackHoleStatus (false);
		// After this, the slot compares equal to null under Unity's operator, which is what
		// HasNotNullWormhole and the loop in DeleteAllWormHoles test.
		DestroyImmediate (currentWormHoles [wormHoleNumber]);
		BattleController.selectedWormHole = null;
	}
	//удаляем все червоточины.
	public void DeleteAllWormHoles()
	{
		if (currentWormHoles != null && currentWormHoles.Length > 0) 
        {
            // Bounded by both the current wormhole count and the array length, so no slot beyond
            // either is touched.
            for (int i = 0; ((i < AdaptersManager.Instance().InitialInfo.wormHoles.Length) && (i < currentWormHoles.Length)); i++) 
            {
								if (currentWormHoles [i] != null) 
                {
										int pholenum = currentWormHoles [i].GetComponent<WormHoleController> ().wormHoleData.placeForHoleNum;
										GlobalMap.GMController.instanse._allSolarSystems [pholenum + 1].SolarSystemData.ChangeBlackHoleStatus (false);
										DestroyImmediate (currentWormHoles [i]);
								}
            }
        }
	}

	/// <summary>
	/// Returns the index of the first occupied slot, or -1 when there is none.
	/// </summary>
	internal int HasNotNullWormhole ()
	{
		int result = -1;
		if (currentWormHoles != null && currentWormHoles.Length > 0) {
		    for (int i = 0; i < currentWormHoles.Length; i++) {
			if (currentWormHoles[i] != null) {
				result = i;
				break;
			}
		    }
		}
		return result;
	}
}
