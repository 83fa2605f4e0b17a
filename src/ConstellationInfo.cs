/*
 * Fetches map data from the game server with Unity coroutines and LitJson. LoadConsteletionForMe
 * requests the neighbours of a constellation number and stores the parsed array in constellations.
 * LoadPlanetForMe requests the inhabitants of a star within a constellation. It hands the parsed
 * result, with both numbers, to the switchCameraForMap3D found in the scene.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using Assets.Scripts.Adapters.Map3DAdapter;

public class ConstellationInfo : MonoBehaviour {

	//initInfo для навигации при входе в карту
	public int CoordX;

	public int CoordY;

	//Список соседей текущего созведия
 	public ConstellationAdapter[] constellations;

	public void LoadConsteletionForMe(int num)
  {

		StartCoroutine( LoadConstelletions(num));
	}
	
	public void LoadPlanetForMe(int selectedStar, int selectedSozvezd)
	{
		StartCoroutine(LoadForPlanetInfo(selectedStar, selectedSozvezd));
	}
		
	private IEnumerator LoadConstelletions(int num)
	{
    Debug.LogError("Change server path");
    var url = UniverseSystemInfo.server + "getConstellationNeighbors/" + num;

		WWW www = new WWW(url);
		Debug.Log(url);

		// Execution resumes only after the download finishes. Until then constellations keeps its
		// previous value, so a caller reading it right after LoadConsteletionForMe still sees the
		// old array.
		yield return www;
		Debug.Log(www.text);
  
    ConstellationNeighborsAdapter consteletionsFromServ = JsonMapper.ToObject<ConstellationNeighborsAdapter>(www.text);

    constellations = consteletionsFromServ.constellations;
    
	}
	
  private IEnumerator LoadForPlanetInfo(int selectedStar, int selectedSozvezd)
	{
    Debug.LogError("Change server path");
    var url = UniverseSystemInfo.server + "getStarInhabitance/" + selectedStar + "/" + selectedSozvezd;
		WWW www = new WWW(url);
		Debug.Log(url);

		yield return www;
		Debug.Log(www.text);
    
    StarInhabitantAdapter planetInfo = JsonMapper.ToObject<StarInhabitantAdapter>(www.text);

    if (planetInfo != null)
    {
      switchCameraForMap3D map3D = (switchCameraForMap3D)FindObjectOfType(typeof(switchCameraForMap3D));
      if (map3D != null)
        map3D.initPlanetsInfo(planetInfo, selectedStar, selectedSozvezd);
    }
	}

}
