/*
 * ScriptableObject asset holding a serializable list of rows with an amount and a level.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpellsData : ScriptableObject {
	[System.Serializable]
	public class Param
	{
	    public int     amount;
	    public int     level;


	}
	
	public List<Param> 	param = new List<Param>();
}
