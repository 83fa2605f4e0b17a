/*
 * Scatters randomly scaled and rotated asteroid clones around the world origin, one ring per entry
 * in LayerDistances, and offers a random pick from a serialized asteroid list. Start copies
 * SearchingDistance into a static field and runs Generate on Parent. Generate fills the static
 * Instances list layer by layer through GenerateLayer, moves the clones under Parent, adds
 * CombineChildren to Parent and turns it 5 degrees about z. GetTargetAsteroid reads Instances2,
 * not the generated list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AsteroidManager : MonoBehaviour
{
	/// <summary>
	/// Static; cleared at the start of each Generate, so it holds only the asteroids of the
	/// current call.
	/// </summary>
	private static readonly List<GameObject> Instances = new List<GameObject>();

	public Material AsteroidMat;

	public GameObject Parent;

	[SerializeField]
	public float[] LayerDistances;

	[SerializeField]
	public GameObject[] Prefabs;

	[SerializeField]
	public GameObject[] Lods;

	public int AsteroidModelsCount;

	public int AsteroidsPerLayer;

	[SerializeField]
	public List<GameObject> Instances2;

	/// <summary>
	/// Search radius for GetTargetAsteroid. Start copies it to the static _searchingDistance, so
	/// changing it after Start has no effect.
	/// </summary>
	public float SearchingDistance;

	private static float _searchingDistance;

	public bool tutorial;

	private void Start()
	{
		_searchingDistance = SearchingDistance;
		Generate(Parent);
	}

	private void Generate(GameObject parent)
	{
		Instances.Clear();
		for (int i = 0; i < LayerDistances.Length; i++)
		{
			GenerateLayer(i, parent);
		}
		for (int j = 0; j < Instances.Count; j++)
		{
			if (Instances[j] != null && parent != null)
			{
				Instances[j].transform.parent = parent.transform;
			}
		}
		parent.AddComponent<CombineChildren>();
		parent.transform.Rotate(new Vector3(0f, 0f, 5f));
	}

	/// <summary>
	/// Makes AsteroidsPerLayer clones for one layer. Each clone goes near x =
	/// LayerDistances[layer], is swung around the origin, and gets a uniform scale, a random
	/// rotation, no shadows and AsteroidMat. Each clone is added to Instances.
	/// </summary>
	private void GenerateLayer(int layer, GameObject parent)
	{
		for (int i = 0; i < AsteroidsPerLayer; i++)
		{
			int num = 0;
			float num2 = UnityEngine.Random.Range(0.7f, 0.2f);
			float num3 = num2;
			if (num3 < 5.1E-05f)
			{
				num = 2;
			}
			GameObject prefab = PrefabLoader.LoadPrefab(Prefabs[UnityEngine.Random.Range(0, Prefabs.Length - 3) + num], new Vector3(LayerDistances[layer], UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f)));
			// The position given to LoadPrefab is replaced here: x is the layer distance ±0.1, and
			// y and z come from this manager's transform.
			prefab.transform.position = new Vector3(Vector3.zero.x + LayerDistances[layer] + UnityEngine.Random.Range(-0.1f, 0.1f), base.transform.position.y, base.transform.position.z);
			// A whole-degree angle from 0 to 359 about the world up axis puts the clone at a
			// random bearing around the origin.
			prefab.transform.RotateAround(Vector3.zero, Vector3.up, UnityEngine.Random.Range(0, 360));
			prefab.transform.position = new Vector3(prefab.transform.position.x, prefab.transform.position.y + UnityEngine.Random.Range(-0.1f, 0.1f) + parent.transform.position.z, prefab.gameObject.transform.position.z + parent.transform.position.z);
			if (tutorial)
			{
				// Tutorial asteroids are 100 times smaller, so a factor of 0.5 becomes 0.005.
				num3 /= 100f;
				prefab.transform.localScale = new Vector3(num3, num3, num3);
			}
			else
			{
				prefab.transform.localScale = new Vector3(num3, num3, num3);
			}
			prefab.gameObject.transform.GetChild(0).localPosition = Vector3.zero;
			prefab.transform.rotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));
			prefab.transform.GetChild(0).GetComponent<Renderer>().castShadows = false;
			prefab.transform.GetChild(0).GetComponent<Renderer>().receiveShadows = false;
			prefab.transform.GetChild(0).GetComponent<Renderer>().material = AsteroidMat;
			prefab.name = "Asteroid";
			Instances.Add(prefab);
		}
	}

	/// <summary>
	/// Returns a random member of Instances2 closer to searchLocation than _searchingDistance; the
	/// test is strict less-than. If none is close enough, it returns Instances2[0], so the list
	/// needs at least one element.
	/// </summary>
	public GameObject GetTargetAsteroid(Vector3 searchLocation)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < Instances2.Count; i++)
		{
			if (Vector3.Distance(Instances2[i].transform.position, searchLocation) < _searchingDistance)
			{
				list.Add(Instances2[i]);
			}
		}
		if (list.Count != 0)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}
		return Instances2[0];
	}
}
