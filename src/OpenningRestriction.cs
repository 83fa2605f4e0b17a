/*
 * Holds a level requirement tied either to a type or to a root research. The research constructor
 * leaves restrictionTarget null.
 */
using System;
using Assets.Scripts.PublicEnum;

public class OpenningRestriction
{
	public  Type restrictionTarget;
	public int requiredLevel;

	public ResearchType rootResearch;

	public OpenningRestriction (Type type, int level)
	{
		restrictionTarget = type;
		requiredLevel = level;
	}

	public OpenningRestriction (ResearchType root, int level)
	{
		rootResearch = root;
		restrictionTarget = null;
		requiredLevel = level;
	}
}
