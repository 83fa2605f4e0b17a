/*
 * Shares one eight-slot CannonType array, allocated by the static constructor.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;


// static cannon data
public static class ActiveCannon
{
	public static CannonType[] cannonArray;

    static ActiveCannon()
    {
        cannonArray = new CannonType[8];
        
    }

    
}
