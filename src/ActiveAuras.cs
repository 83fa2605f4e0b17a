/*
 * Shares one eight-slot ShieldType array, allocated by the static constructor.
 */
using Assets.Scripts.PublicEnum;
using UnityEngine;

// init shield info
public static class ActiveAuras
{    
    public static ShieldType[] auraArray;

    static  ActiveAuras()
    {
        auraArray = new ShieldType[8];
        
    }
}
