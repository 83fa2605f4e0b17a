/*
 * Holds a visibility flag and science entities keyed by their Type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScienceWindow : MonoBehaviour
{
    public bool IsVisible;
    public Dictionary<Type, AbstractScienceEntity> EconomicsEntityes;
}
