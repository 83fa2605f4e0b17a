/*
 * Builds a display fleet from the battle's attacker units. GenerateFleet sorts those units by
 * descending type code, then places one ship prefab per unit in a triangular formation where row n
 * holds n ships spaced by Dist. Clear destroys every spawned child.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResultAnimation : MonoBehaviour 
{
	public GameObject[] shipPref;

	public float Dist = 3f;
	void Start () 
	{
	}
	
	void Update () 
	{	
	}

	public void GenerateFleet()
	{
		int amount = BattleController.GetInstance().unitControllsAttacker.Count;

		List<SimpleUnit> unitsAttacker = BattleController.GetInstance().unitControllsAttacker;
		// Sorts the controller's own list in place. Caps get 100 added to their code, so in this
		// descending order they come before plain ships.
		unitsAttacker.Sort(delegate(SimpleUnit unit1, SimpleUnit unit2)
		                   {
			int firstUnit = unit1.GetType().Equals(typeof(SimpleShip))?(int)((SimpleShip)unit1).shipType:(int)((AbstractCap)unit1).shipType+100;
			int secondUnit = unit2.GetType().Equals(typeof(SimpleShip))?(int)((SimpleShip)unit2).shipType:(int)((AbstractCap)unit2).shipType+100;
			int ret = secondUnit.CompareTo(firstUnit);
			return ret;
		});

		int row = 1;
		int place = 0;
		float x=0f;
		float y=0f;
		float z=0f;
		int idx = 0;
		int k = 0;
		for( ; idx < unitsAttacker.Count; idx++)
		{
			// Places sit symmetrically about 0. For example, row 3 gives x of -2, 0 and 2 times
			// Dist, and each row steps back by Dist in z.
			x =  (-(row-1)+2*place)*Dist;
			// The height magnitude is -3 + |x|*r with r in [0,2), and its sign is chosen at
			// random.
			y = (-3 + Mathf.Abs(x)*Random.Range(0f,2f)) *Mathf.Sign(Random.Range(-1f,1f));
			z = -(row-1)*Dist;
	
			place++;
			// Prefab index is ship type - 1 for a SimpleShip and cap type + 6 for a cap, so
			// shipPref must follow that layout.
			k = unitsAttacker[idx].GetType().Equals(typeof(SimpleShip))?(int)((SimpleShip)unitsAttacker[idx]).shipType - 1:(int)((AbstractCap)unitsAttacker[idx]).shipType + 6;

			GameObject ship = (GameObject)Instantiate(shipPref[k]);
			ship.name = ""+idx;
			ship.transform.parent = this.transform;
			ship.transform.localPosition = new Vector3(x,y,z);
			ship.transform.localEulerAngles = Vector3.zero;
	
			// The right side is row*(row+1)/2, so rows close after 1, 3, 6, 10… units.
			if(idx + 1 == (1f + (row-1)/2f)*row)
			{
				place = 0;
				row++;
			}
		}
	}

	public void Clear()
	{
		foreach( Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}
}
