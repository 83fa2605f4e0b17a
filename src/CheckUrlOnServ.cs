/*
 * Hides KSGO on Start, then asks the server's availableSites endpoint which support links exist.
 * KSGO is shown again only when the JSON reply enables the kickstarter link, which is then stored
 * in UniverseSystemInfo.
 */
using UnityEngine;
using System.Collections;

public class CheckUrlOnServ : MonoBehaviour 
{
	public GameObject KSGO;
	
	// Use this for initialization
	void Start () {
		KSGO.SetActive(false);
		StartCoroutine(requestForKS_URL());
	}
	
	IEnumerator requestForKS_URL(){
		
		string url;
		
			url = UniverseSystemInfo.server + "availableSites";
		Debug.Log (url);
		WWW www = new WWW (url);
		yield return www;
		Debug.Log (www.text);
		
		// On a request error or a false flag, KSGO stays hidden.
		if (www.error == null) {
			SupportSitesLinksAdapter links = LitJson.JsonMapper.ToObject<SupportSitesLinksAdapter>(www.text);
			if (links.kickStarterAvailable) {
				UniverseSystemInfo.kickStarterUrl = links.kickStarterLink;
				UniverseSystemInfo.kickStarterAvaliable = true;
				KSGO.SetActive(true);
			}
		}
	}

		
	// Update is called once per frame
	void Update () {
	
	}	

}


public class SupportSitesLinksAdapter
{
		public bool kickStarterAvailable;
		public string kickStarterLink;
}

public class SupportBoomAndPartAdapter{
		public bool parameterAvailable;
}
