/*
 * ScriptableObject asset holding a serializable list of rows, each with five integer fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class Structure : ScriptableObject {

	[System.Serializable]
	public class Param
	{
	    public int     Res;
	    public int     Restriction;
	    public int     Time;
		public int 	   Capacity;
		public int 	   Production;

	}
	
	public List<Param> 	param = new List<Param>();
}
