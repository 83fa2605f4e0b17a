/*
 * A rocket that, only on the exact tick when startFlyTime plus time equals the current time,
 * damages every unit on the opposing side at once. Damage is scaled by a percentage looked up by
 * each unit's armor type, and units left at zero HP or below are deleted.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

public class AoERocket : SimpleRocket {
	
	public int[] ratio;
	
	
	public override bool ApplyDamage(long currentTime)
	{        
		bool activated = false;
		
		if( (startFlyTime + time) == currentTime)
		{
			
			BattleLogger.GetInstance().Writer("AoE Rocket - " +ownerID);
			
			dt -= (int) time;
			
			List<SimpleUnit> listTargets = (attacker) ? BattleController.GetInstance().unitControllsDefender: BattleController.GetInstance().unitControllsAttacker ;
			
			for(int idUnit = 0 ; idUnit < listTargets.Count; idUnit++){
				
				SimpleUnit unit = listTargets[idUnit];
				
				// ratio is a percentage indexed by armor type, so damage 200 with ratio 75 gives
				// floor(150.0) = 150.
				int d = Mathf.FloorToInt(damage * ratio[(int)unit.unitParam.armorType]/100f);
				
				unit.unitParam.HP -= d;
				
				if( unit.unitParam.HP <= 0 ){
					
					idUnit--;
					
					BattleController.GetInstance().DeleteUnit(unit.unitParam.armorType , unit, unit.attacker, true);	
				}
			}				
			
			activated = true;
		}
		
		return activated;
	}
		
}
