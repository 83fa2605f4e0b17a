using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

using Assets.Scripts.PublicEnum;


public class UnitParamComparer : MonoBehaviour
{
		public StreamWriter file;

		public UnitParamComparer ()
		{
		}

		void Awake () {
				DontDestroyOnLoad(gameObject);
						
				#if UNITY_EDITOR
				StartAll();
				#endif
		}
		void StartAll() {
				var stream = File.Open("C:\\Log - ParamForShips.txt", FileMode.Create);

    		stream.Flush();
    		stream.Dispose();
				
				file = new StreamWriter("C:\\Log - ParamForShips.txt", true);
			
				Dictionary<ResearchType, int> researchLevels = new Dictionary<ResearchType, int>();
				for (int i = 0; i < Enum.GetNames(typeof(ResearchType)).Length; i++) {
						researchLevels.Add((ResearchType)i, 0);
				}


				// SHIPS
				for (int i = 1; i < Enum.GetNames(typeof(ShipType)).Length; i++) {
						ShipType shipType = (ShipType)i;

						UnitParam param = FleetInfo.GetShipParam (shipType, researchLevels);
						UnitCosts costs = FleetInfo.GetShipCosts (shipType);

						Writer(shipType.ToString());

						string s = string.Empty;
						s += " hp: " + param.HP + " dmgmin: " + param.MinDamage + " dmgmax: " + param.MaxDamage;
						s += " attackSpeed: " + param.AttackSpeed + " attackType: " + param.attackType.ToString () + " armorType: " + param.armorType.ToString ();
						s += " threshold: " + param.favoriteChance.ToString ();
						s += " rocketTime: " + param.rocketFlyTime + " rocketRate: " + param.rocketVolleyRate + " rocketAmount: " + param.rocketCount;
						Writer(s);

						Writer(" " + param.damageRatio [ArmorType.L] + " " + param.damageRatio [ArmorType.M] + " " + param.damageRatio [ArmorType.H]);
						Writer(" price: " + costs.Cost + " space: " + costs.Space + " time: " + costs.Time);
						
						Writer(string.Empty);
				}


				// CANNONS
				for (int i = 1; i < Enum.GetNames(typeof(CannonType)).Length; i++)
				{
						CannonType cannonType = (CannonType)i;

						UnitParam param = CannonInfo.GetCannonParam (cannonType, researchLevels);
						UnitCosts costs = new UnitCosts (0, 0, 0);

						Writer(cannonType.ToString());

						string s = string.Empty;
						s += " hp: " + param.HP + " dmgmin: " + param.MinDamage + " dmgmax: " + param.MaxDamage;
						s += " attackSpeed: " + param.AttackSpeed + " attackType: " + param.attackType.ToString () + " armorType: " + param.armorType.ToString ();
						s += " threshold: " + param.favoriteChance.ToString ();
						s += " rocketTime: " + param.rocketFlyTime + " rocketRate: " + param.rocketVolleyRate + " rocketAmount: " + param.rocketCount;
						Writer(s);

						Writer(" " + param.damageRatio [ArmorType.L] + " " + param.damageRatio [ArmorType.M] + " " + param.damageRatio [ArmorType.H]);
						Writer(" price: " + costs.Cost + " space: " + costs.Space + " time: " + costs.Time);
						
						Writer(string.Empty);
				}


				// SPELLS
				for (int i = 0; i < 3; i++) {
						SpellType spellType = (SpellType)i;

						SpellParam param = SpellsInfo.GetSpellInfo(spellType, researchLevels);
						Writer(string.Empty + spellType.ToString() + " ratio: " + param.amount.ToString());
				}
				
				


				file.Flush();
				file.Close();
		}

		public void Writer(string text)
		{
				if (file != null) {
						this.file.WriteLine(text);
				}
		}

		void Update () {
    
				if (Input.GetKey (KeyCode.C) && Input.GetKeyDown (KeyCode.O)) {
						StartAll();
				}
		}
	
}
