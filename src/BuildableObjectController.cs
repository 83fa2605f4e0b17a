/*
 * Abstract component base that gives each subclass a public economics model field.
 */
using UnityEngine;

public abstract class BuildableObjectController : MonoBehaviour
{
    public AbstractEconomicsObjectModel Model;
}
