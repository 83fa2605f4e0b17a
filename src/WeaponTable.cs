/*
 * ScriptableObject asset holding a serializable list of rows that mix double, string, bool and
 * int-array fields. ID and int_data are declared as double.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponTable : ScriptableObject {

	[System.Serializable]
	public class Param
	{
		public double     ID;
		public string     string_data;
		public double     int_data;
		public double     double_data;
		public bool     bool_data;
		public double     math_1;
		public string     math_2;
		public int[]       bonus;
	}
	
	public List<Param> 	param = new List<Param>(); 
}
