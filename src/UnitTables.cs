/*
 * ScriptableObject asset holding a serializable list of unit rows. Each row pairs an int array
 * named ratio with integer stats, from hp through rocket settings to cost, space, time and level.
 */
using UnityEngine;
using System.Collections.Generic;


public class UnitTables : ScriptableObject {

	[System.Serializable]
	public class Param
	{
		public int [] ratio;
		public int hp;
		public int armorType;
		public int minD;
		public int maxD;
		public int attackSpeed;
		public int attackType;
		public int favoriteChance;
		public int rocketFlyTime;
		public int rocketVolleyRate;
		public int rocketCount;
		
		public int cost;
		public int space; 
		public int time;	
		public int level; 		
	}
	
	// For storing the Param between sessions
	public List<Param> 	param = new List<Param>();

}
