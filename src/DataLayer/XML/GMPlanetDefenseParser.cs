/*
 * Loads the NPCPlanetDefense plist from Resources, reads the DefenseInfo name and the first
 * cannon's Type and Level into locals, and returns a new empty list of DBPlanetDefense.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PlistCS;

namespace DataLayer.XML
{
	public class GMPlanetDefenseParser
	{
		#region ParseGlpbalMapDefencePresets
		private static readonly string npcDefenseXMLPath = "_GlobalMapResourses/XML/NPCPlanetDefense";

		public static List<DBPlanetDefense> ParseNPCPlanetDefensePresets()
		{
			// The path is relative to a Resources folder and has no extension; a missing asset
			// makes Load return null.
			TextAsset textAsset = (TextAsset) Resources.Load (npcDefenseXMLPath, typeof(TextAsset));
			var dictionary = (Dictionary<string, object>) PlistCS.Plist.readPlistSource(textAsset.text);
			var defInfo = (Dictionary<string, object>) dictionary["DefenseInfo"];
			var name = (string) defInfo["Name"];

			var cannonsDicts = (List<object>) dictionary["Cannons"];
			// Cannons must hold at least one dictionary, and Type and Level must be boxed ints for
			// these casts to succeed.
			var cannonDict = (Dictionary< string, object>) cannonsDicts[0];

			var type = (int) cannonDict["Type"];
			var level = (int) cannonDict["Level"];

			List<DBPlanetDefense> defenses = new List<DBPlanetDefense>();		

			return defenses;
		}
		#endregion

	}
}
