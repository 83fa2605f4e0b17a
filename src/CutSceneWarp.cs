using UnityEngine;

public class CutSceneWarp : MonoBehaviour {

	public ParticleSystem curParticle;

	public Transform ShipTransform;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void GenerateParticle () {
		Mesh shipMesh = ShipTransform.GetComponent<MeshFilter>().mesh;

		// Emits 700 particles over the ship mesh and plays the warp sound with it.
		ParticleContainer.AddParticleEffectOnMesh(ShipTransform, shipMesh, curParticle, 700);

		AudioListCamera.container.Play(AudioListSystem.container.warp);
	}
}
