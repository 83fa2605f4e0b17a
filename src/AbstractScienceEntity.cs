/*
 * Base for research grades, starting at level 0 with no upgrading properties.
 */
using UnityEngine;

public abstract class AbstractScienceEntity : AbstractEconomicsObjectModel
{
    public AbstractScienceEntity()
        : base(0)
    {
    }

    public override string[] UpgradingProperties
    {
        get { return new string[] { }; }
    }
}
