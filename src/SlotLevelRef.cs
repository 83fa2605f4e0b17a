using UnityEngine;

public class SlotLevelRef : MonoBehaviour {
	
	public Mesh[] meshLevels;
	
	public GameObject slot;
	public GameObject aura;
	public int curLvl;
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	/// <summary>
	/// lvl indexes meshLevels directly, so it must lie within the array.
	/// </summary>
	public void Init(int lvl)
	{
		curLvl = lvl;
		slot.GetComponent<MeshFilter>().mesh = meshLevels[lvl];
	}
 
 }
