/*
 * Serializable map model. Each Constellation constructor allocates nine SystemsSuns slots and each
 * SystemsSuns constructor allocates five Planet slots, all null until filled.
 */
using UnityEngine;

[System.Serializable]
public class SystemsSuns
{
	public Planet[] planets;

	public SystemsSuns()
	{
		planets = new Planet[5];
	}

	public int positionInQuadrant;
}
[System.Serializable]
public class Planet
{
	public string name;
}
[System.Serializable]
public class Constellation
{
	public SystemsSuns[] starts;

	public Vector2 coord;

	public int number;
	public Constellation()
	{
		starts = new SystemsSuns[9];
	}
}
