/*
 * ScriptableObject asset holding a serializable list of rows with two effects and a price.
 */
using UnityEngine;
using System.Collections.Generic;


public class TotemsData : ScriptableObject {
	[System.Serializable]
	public class Param
	{
		public int effect1;
		public int effect2;
		public int price;
	}

	
	public List<Param> param = new List<Param>();

}
