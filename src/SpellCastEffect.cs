/*
 * Flies a spell visual from where it spawned toward a target point over spellFlyTimeMS, then plays
 * the spell's impact particles and destroys itself after a delay that depends on the spell. Start
 * plays the spell sound, chooses the landing point and limits the totem mode, then starts MoveCor.
 * A normal spell flies straight to its target and applies its effect to the defenders. A totem
 * spell flies until no shield collider lies ahead of it. It then either bursts at the shield, or
 * turns back toward spawn_A and applies its effect to the attackers. Every leg of the flight
 * pauses while the controller's globalStop is set.
 */
using UnityEngine;
using System.Collections;

public class SpellCastEffect : MonoBehaviour {

	public SimpleUnit targetUnit;
	public Vector3 targetCoord;
	public int spellFlyTimeMS;

	private Transform _myTransform;
	private Vector3 startCoord;

    public Assets.Scripts.PublicEnum.SpellType spellType;
    private bool stopTimer;

    /// <summary>
    /// 0 - обычный
    /// 1 - тотемный, идёт до щита
    /// 2 - тотемный, бьёт сквозь щит
    /// </summary>
    public int totemEffect = 0;
    public bool applyTotemEffect = false;

    private BattleController controll;
    private LayerMask shieldMask;

    // Use this for initialization
    void Start()
    {
        _myTransform = transform;
        startCoord = _myTransform.position;

        // The second argument is the flight time in seconds, so 1500 ms gives 1.5.
        AudioListBattle.container.PlaySpell((int)spellType, spellFlyTimeMS / 1000f);
        
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length-1.
        // The target needs at least one attack point.
        if (targetUnit != null && spellType == Assets.Scripts.PublicEnum.SpellType.Damage)
        {
            int rand = Random.Range(0, targetUnit.shootEffect.attackPoints.Length);
            targetCoord = targetUnit.shootEffect.attackPoints[rand].transform.position;
        }

        controll = BattleController.GetInstance();

        // For Damage and Freeze, any positive totem mode becomes 1, so these spells can only stop
        // at the shield and never pass through it. Other spell types keep the value they were
        // given.
        if (spellType == Assets.Scripts.PublicEnum.SpellType.Damage || spellType == Assets.Scripts.PublicEnum.SpellType.Freeze)
        {
            if (totemEffect > 0)
                totemEffect = 1;
        }

        _myTransform.parent = controll.shipsContainer; // для позиционирования партиклов


        // shieldMask is assigned after Move, but the coroutine yields before its first raycast, so
        // the mask is already set when it is used.
        Move();
        shieldMask = 1 << 13;
    } // Start
	
	// Update is called once per frame
	void Update () 
    { 
	} // Update


	
	/// <summary>
	/// Move this instance.
	/// </summary>
	void Move ()
	{
		StartCoroutine( MoveCor() );
	} // Move

	/// <summary>
	/// The flight uses its own timer instead of real time, so time spent under globalStop does not
	/// count toward the flight.
	/// </summary>
	IEnumerator MoveCor ()
	{

        
		float timer = 0f;

        // Обычный спелл
        if (totemEffect == 0)
        {            
            // Progress is elapsed divided by total. For example, with 1500 ms, at 0.75 s the
            // fraction is 0.5 and the effect sits at the midpoint. On the last frame the fraction
            // may go past 1, but Vector3.Lerp clamps it, so the effect ends exactly on
            // targetCoord.
            while (timer <= spellFlyTimeMS / 1000f)
            {
                yield return new WaitForEndOfFrame();
                
                if (!controll.globalStop)
                    timer = timer + Time.deltaTime;
                
                _myTransform.position = Vector3.Lerp(startCoord, targetCoord, (timer / (spellFlyTimeMS / 1000f)));
            }


            ApplyingEffect(true);
        }
        else if (totemEffect == 1 || totemEffect == 2)
        // Тотемный спелл.
        {
            
            bool end = false;

            // The loop stops at the first frame where a ray from the current position, along the
            // flight direction, finds no layer-13 collider within 1000 units. It also stops when
            // the flight time runs out. If there is no shield at all, it stops after one frame.
            while (timer <= spellFlyTimeMS / 1000f && !end)
            {

                yield return new WaitForEndOfFrame();

                if (!controll.globalStop)
                    timer = timer + Time.deltaTime;

                _myTransform.position = Vector3.Lerp(startCoord, targetCoord, (timer / (spellFlyTimeMS / 1000f)));

                Ray ray = new Ray(_myTransform.position, -(startCoord - targetCoord));
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 1000f, shieldMask))
                {
                }
                else
                {
                    end = true;
                }

            }

            switch (totemEffect)
            {
                case 1:
                    {
                        // Both totem modes activate the shield effect on the controller's totem
                        // object when the spell reaches the shield.
                        controll.totemObject.GetComponent<BattleShieldEffect>().Activate();

                        ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleWave, 1, 50f, 1f, ParticleContainer.particleWave.startColor);
                        // The destroy delay equals the flight time already used, so a spell
                        // stopped after 0.6 s disappears 0.6 s later. No ApplyingEffect runs in
                        // this mode.
                        Destroy(gameObject, timer);
                    }
                    break;
                case 2:
                    {
                        controll.totemObject.GetComponent<BattleShieldEffect>().Activate();

                        GetComponent<Animation>().Play("flareblink");

                        // The return leg starts where the shield stopped the spell and ends at
                        // spawn_A.
                        targetCoord = controll.spawn_A.position;
                        startCoord = _myTransform.position;

                        float oldTimer = timer;
                        timer = 0.0f;

                        // The return leg uses only the flight time that is left. For example, with
                        // 2000 ms total and the shield reached at 0.7 s, the spell takes 1.3 s to
                        // reach spawn_A.
                        while (timer <= spellFlyTimeMS / 1000f - oldTimer)
                        {
                            yield return new WaitForEndOfFrame();

                            if (!controll.globalStop)
                                timer = timer + Time.deltaTime;

                            _myTransform.position = Vector3.Lerp(startCoord, targetCoord, (timer / (spellFlyTimeMS / 1000f - oldTimer)));
                        }


                        // false makes the mass spells affect the attacker units instead of the
                        // defenders.
                        ApplyingEffect(false);

                    }
                    break;
            }
        }

	} // MoveCor
    
    /// <summary>
	/// Applyings the effect.
	/// </summary>
	void ApplyingEffect (bool onDefender)
	{
		ParticleSystem ps = this.GetComponent<ParticleSystem>();


		// The position snaps to targetCoord, so the impact particles appear exactly at the target
		// even if the last frame fell short.
		_myTransform.position = targetCoord;
		stopTimer = true;
        
        // Spell types not handled by the switch keep this one-second lifetime before the object is
        // destroyed.
        float time = 1f;

        switch (spellType)
        {
            case Assets.Scripts.PublicEnum.SpellType.Freeze:
                {
                    ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleShotLight, 1, 8f, GetComponent<LensFlare>().color);
                    // A burst of 100 particles plays at once, then emission continues at 40 per
                    // second for as long as the freeze lasts.
                    ps.Emit(100);
                    ps.emissionRate = 40;

                    ps.Play();
                    // The spell's amount is in milliseconds and becomes the lifetime in seconds.
                    // For example, an amount of 3000 keeps the object for 3 s.
                    time = SpellsInfo.GetSpellInfo(spellType, UniverseSystemInfo.attackerResearchLevels).amount / 1000f;
                }
                break;
            case Assets.Scripts.PublicEnum.SpellType.Damage:
                {
                    ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleGlow, 1, 10f, GetComponent<LensFlare>().color);
                    ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleSmallSparkle, 25, -1, GetComponent<LensFlare>().color);
                    // A single burst of 200 particles plays, and an emission rate of 0 stops any
                    // further emission.
                    ps.Emit(200);
                    ps.emissionRate = 0;

                    time = 2f;
                }
                break;
            case Assets.Scripts.PublicEnum.SpellType.Focus:
                {
                    GameObject obj = GameObject.Find("AdditionalForFocus(Clone)") as GameObject;
                    // Any existing focus marker is removed at once, so the old marker is gone
                    // before the new one is created.
                    if (obj != null)
                        DestroyImmediate(obj);

                    GameObject clone = Instantiate(Resources.Load("AdditionalForFocus"), targetCoord, Quaternion.identity) as GameObject;
                    // The marker is made a child of this object, so it is destroyed together with
                    // it when the delay ends.
                    clone.transform.parent = gameObject.transform;

                    time = SpellsInfo.GetSpellInfo(spellType, UniverseSystemInfo.attackerResearchLevels).amount / 1000f;
                }
                break;
            case Assets.Scripts.PublicEnum.SpellType.MassFreeze:
                {
                    ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleWave, 1, 50f, 1f, ParticleContainer.particleWave.startColor);
                    // onDefender chooses which side's units receive the freeze particles at each
                    // unit's position.
                    if (onDefender)
                    {
                        foreach (SimpleUnit unit in BattleController.GetInstance().unitControllsDefender)
                        {
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ParticleContainer.particleShotLight, 1, 8f, GetComponent<LensFlare>().color);
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ps, 10);
                        }
                    }
                    else
                    {
                        foreach (SimpleUnit unit in BattleController.GetInstance().unitControllsAttacker)
                        {
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ParticleContainer.particleShotLight, 1, 8f, GetComponent<LensFlare>().color);
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ps, 10);
                        }
                    }

                    time = SpellsInfo.GetSpellInfo(spellType, UniverseSystemInfo.attackerResearchLevels).amount / 1000f;
                }
                break;
            case Assets.Scripts.PublicEnum.SpellType.MassDamage:
                {
                    ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleWave, 1, 50f, 1f, ParticleContainer.particleWave.startColor);
                    if (onDefender)
                    {
                        foreach (SimpleUnit unit in BattleController.GetInstance().unitControllsDefender)
                        {
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ParticleContainer.particleGlow, 1, 10f, GetComponent<LensFlare>().color);
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ParticleContainer.particleSparkle, 15, -1, GetComponent<LensFlare>().color);
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ps, 15);
                        }
                    }
                    else
                    {
                        foreach (SimpleUnit unit in BattleController.GetInstance().unitControllsAttacker)
                        {
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ParticleContainer.particleGlow, 1, 10f, GetComponent<LensFlare>().color);
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ParticleContainer.particleSparkle, 15, -1, GetComponent<LensFlare>().color);
                            ParticleContainer.AddParticleEffect(unit._myTransform.position, ps, 15);
                        }
                    }
                    // A mass damage spell always lasts 2 s, whichever side it hits.
                    time = 2f;
                }
                break;
        }
        
        Destroy(gameObject, time);
	} // ApplyingEffect
}
