/*
 * ScriptableObject asset holding a serializable list of rows, each with four integer fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResearchData : ScriptableObject {

	[System.Serializable]
	public class Param
	{
	    public int     Res;
	    public int     Restriction;
	    public int     Time;
		public int     Bonus;


	}
	
	public List<Param> 	param = new List<Param>();
}
