/*
 * Fires one volley's rockets one at a time on the battle clock. CreateRocket is called with the
 * current time and acts only on the tick equal to startShootTime plus rocketVolleyRate. On that
 * tick it builds a SimpleRocket aimed at a target picked by BattleController from targetIndex,
 * with damage fixed at launch. It queues the rocket in the owner side's list and returns true once
 * the volley is spent, or when the owner is dead, the battle is over or a side is empty.
 */
using UnityEngine;


public class RocketGenerator
{
    /// <summary>
    /// Rockets still to fire. The volley ends when this reaches zero.
    /// </summary>
    public int rocketLeft;
    /// <summary>
    /// Position passed to SelectRocketValueTarget. It advances after each rocket so a volley can
    /// spread across enemies.
    /// </summary>
    public int targetIndex;
    public bool stopTimer;
    public SimpleUnit owner;
    public UnitParam unitParam;
    public bool attacker;
    /// <summary>
    /// The creator back-dates this by one volley interval so the first rocket fires on the tick the
    /// generator is made.
    /// </summary>
    public long startShootTime;

    public RocketGenerator()
    {

    }

    public bool CreateRocket(long currentTime)
    {
        bool stop = false;
        // An exact equality test. With start 1000 and rate 200 a rocket fires only at 1200, so the
        // caller must pass that exact time value.
        if (startShootTime + unitParam.rocketVolleyRate == currentTime)
        {
            startShootTime = currentTime;
            // If the owner is gone or dead, the battle has ended, or either side has no units
            // left, the generator reports stop without firing.
            if (owner != null && owner.unitParam.HP > 0 && !BattleController.battleEnd
                && BattleController.GetInstance().unitControllsDefender.Count > 0 && BattleController.GetInstance().unitControllsAttacker.Count > 0)
            {
                SimpleUnit target = BattleController.GetInstance().SelectRocketValueTarget(owner, attacker, targetIndex);
                SimpleRocket temp = new SimpleRocket();
                temp.time = unitParam.rocketFlyTime;
                temp.startFlyTime = currentTime;
                temp.startCoord = owner._myTransform.position;
                temp.endCoord = target._myTransform.position;
                temp.target = target;
                // Damage is computed now from the target's armor type, not when the rocket lands.
                temp.damage = BattleController.GetInstance().CountDamage(target.unitParam.armorType,unitParam,owner.globalNumber);
                temp.stopTimer = false;
                temp.ownerID = owner.shipID;
                temp.attacker = attacker;
                if (attacker)
                {
                    BattleController.GetInstance().rocketsListAttacker.Add(temp);
                }
                else
                {
                    BattleController.GetInstance().rocketsListDefender.Add(temp);
                }
                // While a focus target (for attacking owners) or a living opposing super target is
                // active, targetIndex stays fixed so every rocket goes to that target.
                if (!(BattleController.focusActive && BattleController.focusTarget != null && BattleController.focusTarget.unitParam.HP > 0 && owner.attacker)
                && !(BattleController.superTarget != null && BattleController.superTarget.unitParam.HP > 0 && BattleController.superTarget.attacker != attacker)
                && !(BattleController.superTarget_Def != null && BattleController.superTarget_Def.unitParam.HP > 0 && BattleController.superTarget_Def.attacker != attacker))
                {
                    targetIndex++;
                }
                rocketLeft--;
                BattleLogger.GetInstance().Writer(owner.shipID + " - Create rocket (targetIndex -" + targetIndex + ") - Left " + rocketLeft + " rockets");
                // A starting count of zero or less also ends the volley after its first rocket.
                if (rocketLeft <= 0)
                {
                    stop = true;
                }
            }
            else
            {
                stop = true;
            }
        }

        return stop;
    }
}
