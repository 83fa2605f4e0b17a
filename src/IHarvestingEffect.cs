/*
 * Contract for a harvesting effect that can be switched on and off, aimed at a target and given a
 * distance.
 */
using UnityEngine;

public interface IHarvestingEffect
{
    void Activate();
    void Deactivate();
    void SetDistance(float distance);
    void SetTargetPosition(Transform target);
}
