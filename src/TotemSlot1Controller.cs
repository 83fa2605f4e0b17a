/*
 * First totem slot. Its aura is entry 0 of the shared ActiveAuras.auraArray, and ActivateTotem
 * stores the time returned by the BaseTotemEffect component on the same object.
 */
using Assets.Scripts.PublicEnum;

using UnityEngine;

public class TotemSlot1Controller : AbstractTotemSlotController
{
    public float lastTimeActive;
    public override ShieldType currentAura
    {
        get { return ActiveAuras.auraArray[0]; }
        set { ActiveAuras.auraArray[0] = value; }
    }

    public void ActivateTotem(int currentAuraType, int effectTime)
    {
        lastTimeActive = GetComponent<BaseTotemEffect>().ActivateTotem(currentAuraType, effectTime);
    }
}
