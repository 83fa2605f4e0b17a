/*
 * Provides a base popup for economics objects and the ship-order request path. While isVisible
 * holds, OnGUI lists each public property of Controller.Model's base type with its current value
 * in the right half of the screen, along with a Close button. BuildSheep sends a build-ship
 * request through the BuildSheepC coroutine. That coroutine updates the storage total on success
 * and publishes the server's description in GUIMain.answerDescription.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using LitJson;
using UnityEngine;

public class GenericPopup : MonoBehaviour
{
	public bool isVisible = false;
	public Rect areaRect;
	public AbstractEconomicsObjectController Controller;
	private Dictionary<string, string> properties;
	public GameObject container = null;
	public bool coroutineGoS;

	protected virtual void Start()
	{
		// Covers the right half of the screen at full height; derived popups that override Start
		// never set it.
		areaRect = new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height);
		container = GameObject.Find("InteractiveObjects");
	}

	protected virtual void OnGUI()
	{
		if (isVisible)
		{
			properties = new Dictionary<string, string>();
			// Property names come from the base type but values are read from Model itself; the
			// dictionary is rebuilt on every OnGUI call, so it always shows current values.
			PropertyInfo[] props = Controller.Model.GetType().BaseType.GetProperties();
			foreach (PropertyInfo item in props)
			{
				properties.Add(item.Name, item.GetValue(Controller.Model, null).ToString());
			}
			GUI.BeginGroup(areaRect);
			GUI.Label(new Rect(10, 10, areaRect.width / 4, areaRect.height / 8), gameObject.name);
			int i = 1;
			foreach (KeyValuePair<string, string> prop in properties)
			{
				// Row i sits at y = i·(10 + height/32); for a 1080-high area that works out to
				// 43.75 per row.
				GUI.Label(new Rect(10, 10 * i + areaRect.height / 32 * i, areaRect.width / 2, areaRect.height / 32), prop.Key);
				GUI.Label(new Rect(areaRect.width / 2, 10 * i + areaRect.height / 32 * i, areaRect.width / 2, areaRect.height / 32), prop.Value);
				i++;
			}
			if (GUI.Button(new Rect(10, areaRect.height - areaRect.height / 6, areaRect.width / 4, areaRect.height / 6 - 10), "Downgrade"))
			{

			}
			if (GUI.Button(new Rect(10 + areaRect.width / 4 + 10, areaRect.height - areaRect.height / 6, areaRect.width / 4, areaRect.height / 6 - 10), "Close"))
			{
				isVisible = false;
			}
			if (GUI.Button(new Rect(areaRect.width - areaRect.width / 4 - 10, areaRect.height - areaRect.height / 6, areaRect.width / 4, areaRect.height / 6 - 10), "Upgrade"))
			{

			}

			GUI.EndGroup();
		}
	}

	public void BuildSheep(string type, int number, int amount, int time)
	{
		Debug.LogError("Change server path");
		string newUrl = string.Empty;
		newUrl = UniverseSystemInfo.server + "buildShip/" + Uri.EscapeUriString(UniverseSystemInfo.UID) + "/" + type + "/" + amount;
		Debug.Log(newUrl);
		// While a request is in flight this call returns without sending anything, so repeated
		// clicks do not stack orders.
		if (!coroutineGoS)
		{
			StartCoroutine(BuildSheepC(newUrl, number, time, amount, type));
		}
	}



	private IEnumerator BuildSheepC(string url, int num, int time, int amount, string type)
	{
		coroutineGoS = true;
		Debug.Log("Start load - " + coroutineGoS);
		WWW www = new WWW(url);
		yield return www;
		Debug.Log("End load - " + coroutineGoS);
		if (www.error == null)
		{
			UpgradeAnswerAdapter answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
			if (answ.mAnswer)
			{
				// On acceptance the cost is recomputed locally and subtracted; a refusal changes
				// no totals, but its description is still stored below.
				Price cena = AdaptersManager.Instance().UpgradePriceForShip(num, amount);
				EntityManager.GetInstance().TotalR2InStorages -= cena.ResAmount;
				Debug.Log("new Time - " + cena.Time);
			}
			GUIMain.answerDescription = answ.mAnswerDescription.ToString();
		}
		else
		{
			Debug.Log(www.error);
		}
		// The flag stays set for a further 0.1 s after the reply arrives.
		yield return new WaitForSeconds(0.1f);
		coroutineGoS = false;

	}

}
