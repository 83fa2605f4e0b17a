/*
 * Extends SimpleUnit with captain ship settings: type, navigation agent, rotation speed and
 * explosion particle count.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

public class AbstractCap : SimpleUnit
{
    public CapitanType shipType;
	public NavMeshAgent _agent;

    private int n;

    public float defenderRotationSpeed = 5f;

    public int particleExplosionCount = 50;
}
