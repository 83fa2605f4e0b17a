/*
 * Base battle unit with side, stats, current target and HP bar. Start picks the weapon mode from
 * the rocket fields. Shot runs on the battle clock and acts only on the exact tick startShootTime
 * plus AttackSpeed. It chooses a target: a living opposing super target first, then the focus
 * target (attackers only), then the unit's own target, re-running the search when needed. It then
 * either hits at once with a laser, queues a single or area rocket in BattleController, or
 * registers a RocketGenerator that fires a volley over later ticks. Update scrolls the HP bar
 * texture in step with remaining HP.
 */
using UnityEngine;

/// <summary>
/// Базовый класс для юнита
/// </summary>
public class SimpleUnit : MonoBehaviour
{
    public bool attacker = true;
    public Transform health;
    public GameObject HealthBar;
    public GameObject Info;
    public GameObject LevelLabels;
    public Transform targetMain;
    public int globalNumber;
    public Transform _myTransform;
    public UnitParam unitParam;
    /// <summary>
    /// Есть ли в текущем корабле ракеты
    /// </summary>
    private bool rocketShot;
    /// <summary>
    /// Есть ли в текущем корабле генератор ракет
    /// </summary>
    private bool rocketVolleyShot;
    /// <summary>
    /// ракета наводка
    /// </summary>
    private bool rocketAoE;
    /// <summary>
    /// чере через сколько мсек должен будет выстрелить (залп с задержкой)
    /// </summary>
    public long dt;
    /// <summary>
    /// явлется ли генератор ракет стопом для таймера
    /// </summary>
    public bool stopTimer;
    /// <summary>
    /// Порядковый номер корабля в текущем строю
    /// </summary>
    public int shipID;
    /// <summary>
    /// Через какое время от старта боя должен будет выстрелить
    /// </summary>
    public long startShootTime;
    /// <summary>
    /// Remembers that the last shot went at a super or focus target, so the next ordinary shot
    /// re-issues movement toward the unit's own target.
    /// </summary>
    private bool wasFocus;
    /// <summary>
    /// HP at the time InitHP_Bar ran. It is the denominator for the bar in Update.
    /// </summary>
    private int startHP;
    private float startOffset;
    public SimpleShootEffect shootEffect;
    public Transform realModelTransform;
    /// <summary>
    /// When true, every ordinary shot re-runs the target search even if the current target is
    /// alive.
    /// </summary>
    public bool changeTargetEachShot;

    protected virtual void Awake()
    {
        // Caches the transform and the first SimpleShootEffect found in the children. The later
        // code depends on these being set before Start.
        _myTransform = transform;
        shootEffect = GetComponentInChildren<SimpleShootEffect>();
    }

    protected virtual void Start()
    {
        InitHP_Bar();

        // At Start, attackers that have a NavMeshAgent head for the defence platform.
        GoToTarget(BattleController.defencePlatform);

        // A zero rocketFlyTime means laser, and a zero rocketVolleyRate means a single rocket. Any
        // other value means a volley.
        if (unitParam.rocketFlyTime == 0)
        {
            rocketShot = false;
            rocketVolleyShot = false;
            rocketAoE = false;
        }
        else if (unitParam.rocketVolleyRate == 0)
        {
            rocketShot = true;
            rocketVolleyShot = false;
            rocketAoE = false;
        }
        else
        {
            rocketShot = false;
            rocketVolleyShot = true;
            rocketAoE = false;

        }
        // Checked after the chain above, so rocketVolleyRate -1 always means an area rocket. For
        // example, flyTime 500 with rate -1 first lands in the volley branch and is switched to
        // area here.
        if (unitParam.rocketVolleyRate == -1)
        {
            rocketShot = true;
            rocketVolleyShot = false;
            rocketAoE = true;

        }
    }

    public void InitHP_Bar()
    {
        if (health != null)
        {
            // Each call doubles the bar's y scale again on top of its current value.
            if (UISizeFixer.bigUI)
                health.localScale = new Vector3(health.localScale.x, health.localScale.y * 2, health.localScale.z);
            startHP = unitParam.HP;
            startOffset = 1;
        }
    }

    public virtual void Shot(long currentTime)
    {
        // Exact equality, so the clock must pass this precise value. startShootTime then moves to
        // now, making the next shot AttackSpeed later.
        if (startShootTime + unitParam.AttackSpeed == currentTime)
        {
            startShootTime = currentTime;
            SimpleUnit target=null;
            if (!BattleController.battleEnd)
            {
                // && binds tighter than ||, so this passes if either super target is alive and on
                // the other side. Whichever check passes, an attacker aims at superTarget_Def and
                // a defender at superTarget.
                if (BattleController.superTarget != null && BattleController.superTarget.unitParam.HP > 0 && BattleController.superTarget.attacker != attacker ||
                    (BattleController.superTarget_Def != null && BattleController.superTarget_Def.unitParam.HP > 0 && BattleController.superTarget_Def.attacker != attacker))
                {
                    target = attacker ? BattleController.superTarget_Def : BattleController.superTarget;
                    targetMain = target._myTransform;
                    BattleLogger.GetInstance().Writer(shipID + " - select SuperTarget");
                    GoToTarget(target._myTransform);
                    wasFocus = true;
                }
                else if (BattleController.focusActive && BattleController.focusTarget != null && BattleController.focusTarget.unitParam.HP > 0 && attacker)
                {
                    target = BattleController.focusTarget;
                    BattleLogger.GetInstance().Writer(shipID + " - select FocusTarget");
                    GoToTarget(target._myTransform);
                    wasFocus = true;
                }
                else
                {
                    // The search runs when there is no target, when the target is dead, or when
                    // changeTargetEachShot is set.
                    if (targetMain == null || targetMain.GetComponent<SimpleUnit>().unitParam.HP <= 0 || changeTargetEachShot)
                    {
                        FindTargetAndGo();
                    }
                    // Checked again after the search, before targetMain is read.
                    if (!BattleController.battleEnd)
                    {
                        target = targetMain.GetComponent<SimpleUnit>();
                        if (wasFocus)
                        {
                            wasFocus = false;
                            GoToTarget(target._myTransform);
                        }
                    }
                }
            }

            if (BattleController.battleEnd)
            {
                BattleLogger.GetInstance().Writer("Ship " + this.shipID + " miss fire time " + currentTime);
            }
            if (!BattleController.battleEnd)
            {
                if (!rocketShot && !rocketVolleyShot)
                {
                    if (shootEffect != null)
                    {
                        // The effect is moved to the unit's parent before it starts.
                        shootEffect.transform.parent = _myTransform.parent;
                        shootEffect.StartShoot(this, target.realModelTransform, unitParam.attackType, -1f);
                    }
                    BattleLogger.GetInstance().Writer(target.shipID + " - Laser " + CountDamage(target.unitParam.armorType) + " - " + shipID);
                    // Laser damage lands on the same tick. Rockets instead carry their damage to
                    // their arrival time.
                    target.unitParam.HP -= CountDamage(target.unitParam.armorType);
                    if (target.unitParam.HP <= 0)
                    {
                        // Reaching zero or below removes the target through BattleController,
                        // passing false for the last flag. Rockets that kill pass true.
                        Delete(target);
                    }
                }
                if (rocketShot)
                {
                    SimpleRocket temp;
                    if (rocketAoE)
                    {
                        temp = new AoERocket();
                        temp.time = unitParam.rocketFlyTime;
                        temp.startFlyTime = currentTime;
                        temp.startCoord = _myTransform.position;
                        temp.endCoord = target._myTransform.position;
                        temp.target = target;
                        // Area damage uses no armor ratio; the ratios travel with the rocket
                        // instead. With min 10, max 30 and a battle table value of 50, damage is
                        // 10 + floor(20·50/100) = 20.
                        int damage = unitParam.MinDamage + Mathf.FloorToInt(((unitParam.MaxDamage - unitParam.MinDamage) * BattleTable.battleParam[globalNumber].Damage) / 100f);
                        temp.damage = damage;
                        temp.stopTimer = false;
                        temp.ownerID = shipID;
                        temp.attacker = attacker;
                        ((AoERocket)temp).ratio = new int[3];
                        // Copies the ratios for the armor types whose integer values are 0, 1 and
                        // 2.
                        for (int i = 0; i < 3; i++)
                        {
                            ((AoERocket)temp).ratio[i] = unitParam.damageRatio[(Assets.Scripts.PublicEnum.ArmorType)i];
                        }
                    }
                    else
                    {
                        temp = new SimpleRocket();
                        temp.time = unitParam.rocketFlyTime;
                        temp.startFlyTime = currentTime;
                        temp.startCoord = _myTransform.position;
                        temp.endCoord = target._myTransform.position;
                        temp.target = target;
                        temp.damage = BattleController.GetInstance().CountDamage(target.unitParam.armorType,unitParam,globalNumber);
                        temp.stopTimer = false;
                        temp.ownerID = shipID;
                        temp.attacker = attacker;
                    }

                    if (attacker)
                    {
                        BattleController.GetInstance().rocketsListAttacker.Add(temp);
                    }
                    else
                    {
                        BattleController.GetInstance().rocketsListDefender.Add(temp);
                    }
                    if (shootEffect != null)
                    {
                        shootEffect.transform.parent = _myTransform.parent;
                        // The flight time is converted from milliseconds to seconds for the visual
                        // effect.
                        shootEffect.StartShoot(this, target.realModelTransform, unitParam.attackType, unitParam.rocketFlyTime / 1000f);
                    }
                }
                if (rocketVolleyShot)
                {
                    // Position of the target in the enemy side's unit list. IndexOf gives -1 if
                    // the target is not in it.
                    int targetIndex = 0;

                    if (attacker)
                    {

                        targetIndex = BattleController.GetInstance().unitControllsDefender.IndexOf(target);
                    }
                    else
                    {
                        targetIndex = BattleController.GetInstance().unitControllsAttacker.IndexOf(target);
                    }
                    RocketGenerator generator = new RocketGenerator();
                    generator.owner = this;
                    // The generator gets its own UnitParam instance, so setting its AttackSpeed
                    // below leaves this unit's attack speed alone.
                    generator.unitParam = new UnitParam(unitParam);
                    generator.attacker = attacker;
                    // Only an object whose exact type is SimpleShip and whose type is Heavy3 has
                    // its rocket count limited to 1 up to the number of enemy units. For example,
                    // 6 rockets against 4 defenders becomes 4.
                    if (GetType().Equals(typeof(SimpleShip)) && ((SimpleShip)this).shipType == Assets.Scripts.PublicEnum.ShipType.Heavy3)
                    {
                        generator.rocketLeft = Mathf.Clamp(unitParam.rocketCount, 1, attacker ? BattleController.GetInstance().unitControllsDefender.Count : BattleController.GetInstance().unitControllsAttacker.Count);
                    }
                    else
                    {
                        generator.rocketLeft = unitParam.rocketCount;
                    }
                    generator.unitParam.AttackSpeed = unitParam.rocketVolleyRate;
                    // Back-dated by one volley interval, so the generator's first test (start plus
                    // rate equals now) passes on this same tick.
                    generator.startShootTime = currentTime - unitParam.rocketVolleyRate;
                    generator.targetIndex = targetIndex;
                    if (shootEffect != null)
                    {
                        shootEffect.transform.parent = _myTransform.parent;
                        // Flight time and volley interval are passed to the effect in seconds.
                        shootEffect.StartShoot(this, targetIndex, unitParam.attackType, unitParam.rocketFlyTime / 1000f, generator.rocketLeft, unitParam.rocketVolleyRate / 1000f);
                    }
                    if (attacker)
                    {
                        BattleController.GetInstance().rocketGeneratorsListAttacker.Add(generator);
                    }
                    else
                    {
                        BattleController.GetInstance().rocketGeneratorsListDefender.Add(generator);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Rolls between min and max damage using the battle table value as a percentage, then applies
    /// the ratio for the target's armor type. With min 10, max 30, value 50 and ratio 150: 20, then
    /// floor(20·150/100) = 30.
    /// </summary>
    private int CountDamage(Assets.Scripts.PublicEnum.ArmorType targetArmorType)
    {

        int result = unitParam.MinDamage + Mathf.FloorToInt(((unitParam.MaxDamage - unitParam.MinDamage) * BattleTable.battleParam[globalNumber].Damage) / 100f);
        result = Mathf.FloorToInt((result * unitParam.damageRatio[targetArmorType]) / 100f);
        return result;
    }

    protected virtual void Delete(SimpleUnit unit)
    {
        print("Unit DIE");
        BattleController.GetInstance().DeleteUnit(unit.unitParam.armorType, unit, unit.attacker,false);
    }

    public virtual void DestroyEffect()
    {
    }

    /// <summary>
    /// The base version only moves toward the current target. Subclasses run their search first and
    /// then call this.
    /// </summary>
    protected virtual void FindTargetAndGo()
    {
        GoToTarget(targetMain);
    }

    protected void GoToTarget(Transform target)
    {
        // Only attackers that have a NavMeshAgent component move. For all others this does
        // nothing.
        if (attacker)
        {
            if (!BattleController.battleEnd)
            {
                if (GetComponent<NavMeshAgent>() != null)
                {
                    GetComponent<NavMeshAgent>().SetDestination(target.position);
                }
            }
        }

    }

    protected virtual void Update()
    {
        if (health != null)
        {
            // The remaining HP fraction becomes the bar's horizontal texture offset. For example,
            // 150 of 300 gives 0.5.
            float value = (float)unitParam.HP / (float)startHP;
            health.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(value, 0);
        }
    }
}
