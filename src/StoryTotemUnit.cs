/*
 * Runs a story-wave totem as a unit with fixed, very high stats that fires on its own fixed clock.
 * Awake builds the stat block before calling the base setup. FixedUpdate calls Shot on every fifth
 * physics step with the controller's timestamp. Shot picks targets through the controller's totem
 * search and records each shot as a SimpleRocket in the attacker or defender list. It then asks
 * shootEffect to play the visual for that shot.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;
using System.Collections.Generic;

// Обработка тотема для сюжетной волны.
public class StoryTotemUnit : SimpleUnit {

    public ShieldType shieldType;

    public float defenderRotationSpeed = 5f; 
	public int particleExplosionCount = 50;
	
    private Vector3 targetPos = Vector3.zero;

    

    public List<ShipType> targetTypeList;

    protected override void Awake()
    {
        // The damage table gives the same value, 100, to all three armor types.
        Dictionary<ArmorType, int> damageToType = new Dictionary<ArmorType, int>();
        damageToType.Add(ArmorType.L, 100);
        damageToType.Add(ArmorType.M, 100);
        damageToType.Add(ArmorType.H, 100);
        unitParam = new UnitParam(0, 0, ArmorType.L, 100000, 100001, 100, AttackType.L, 0, 100, damageToType, 0, 0, 0);

        base.Awake();
    }

	protected override void Start ()
	{
		base.Start();
    } // Start

    protected override void Delete(SimpleUnit unit)
    {
        base.Delete(unit);
    } // Delete

    public override void DestroyEffect()
	{
	} // DestroyEffect

    /// <summary>
	/// Shot this instance.
	/// </summary>
	public override void Shot (long currentTime)
	{
		// если текущее время - время начала выстрела = разность между "выстрелами", то делаем выстрел.
		if (startShootTime + unitParam.AttackSpeed == currentTime)
		{
			// запоминаем текущее время для проверки следующего выстрела
            startShootTime = currentTime;

            SimpleUnit target = null;

            // A new target search runs when there is no target, when the target's HP is 0 or
            // below, or when changeTargetEachShot is set.
            if (targetMain == null || targetMain.GetComponent<SimpleUnit>().unitParam.HP <= 0 || changeTargetEachShot)
                FindTargetAndGo();

            if (targetMain != null)
            {
                if (!BattleController.battleEnd)
                    target = targetMain.GetComponent<SimpleUnit>();

                // объявляем новый ракетостат и записываем параметры ракеты
                if (!BattleController.battleEnd)
                {
                    SimpleRocket shootResult = new SimpleRocket();
                    shootResult.time = unitParam.rocketFlyTime;
                    shootResult.startFlyTime = currentTime;
                    shootResult.startCoord = _myTransform.position;
                    // target is only assigned when the battle has not ended, and this block is
                    // guarded by the same check, so target is set here.
                    shootResult.endCoord = target._myTransform.position;
                    shootResult.target = target;
                    shootResult.damage = BattleController.GetInstance().CountDamage(target.unitParam.armorType, unitParam, globalNumber);
                    shootResult.stopTimer = false;

                    shootResult.ownerID = shipID;
                    shootResult.attacker = attacker;

                    if (attacker)
                        BattleController.GetInstance().rocketsListAttacker.Add(shootResult);
                    else
                        BattleController.GetInstance().rocketsListDefender.Add(shootResult);

                    // отправляем в пусковую установку запрос на создание ракеты
                    if (shootEffect != null)
                    {
                        // shootEffect is moved under the unit's parent before it starts, so the
                        // shot visual is placed in the same container as the unit.
                        shootEffect.transform.parent = _myTransform.parent;
                        shootEffect.StartShoot(this, target.realModelTransform, unitParam.attackType, unitParam.rocketFlyTime / 1000f);
                    }
                }
            }
        }
    } // Shot

    private void FixedUpdate()
    {
        // Adding 20 each step reaches exactly 100 on every fifth physics step. The equality check
        // works because 100 is a multiple of 20.
        timer += 20;
        if (timer == 100)
        {
            timer -= 100;
            Shot(BattleController.GetInstance().timeStamp);
        }        
    }

    int timer = 0;

    protected override void FindTargetAndGo ()
	{
        // The controller's totem search runs first, using targetTypeList, and then the base class
        // logic runs.
        BattleController.GetInstance().FindTarget_Totem(targetTypeList, this, attacker);
		base.FindTargetAndGo();
	} // FindTargetAndGo


    int n;
	float random;
	float distance;
}
