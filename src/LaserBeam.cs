/*
 * Draws a two-point line each frame from this object to _endLine, with jittered widths and a
 * randomly scrolling texture. SetTargetPosition stores the end point only once per activation,
 * because _collide blocks later calls until Activate clears it. When endEffect is set, a particle
 * instance follows the end point and faces back toward the source.
 */
using UnityEngine;

[RequireComponent (typeof(LineRenderer))]
public class LaserBeam : MonoBehaviour, IHarvestingEffect {

	public float laserStartWidth = 0.005f;

	public float LaserEndWidth;

	private LineRenderer _lineRenderer;

	private GameObject _instance;
	
	public Color color = Color.red;
	public GameObject target;
	public Color SecondColor;
	public GameObject endEffect;

	Vector3 _endLine;

	bool _collide;

	void Start () {
		_lineRenderer = GetComponent<LineRenderer>();
		_lineRenderer.SetVertexCount(2);
		_lineRenderer.SetWidth(laserStartWidth, LaserEndWidth);

		if (endEffect != null) {
			_instance = PrefabLoader.LoadPrefab(endEffect, Vector3.zero);
			_instance.SetActive(false);
		}

		_lineRenderer.SetColors(color, SecondColor);
	}

	void Update()
	{
		RenderLaser();
	}

	void RenderLaser () {
		RaycastHit hitPoint = new RaycastHit();
		// The ray is cast toward the stored end point. On a hit with endEffect, the end moves to
		// the hit point pulled back 0.0001 toward the source; on a hit without endEffect, it snaps
		// to target. On a miss it stays unchanged.
		if (Physics.Raycast (transform.position, (_endLine - transform.position), out hitPoint)) {
			if (endEffect != null) {
				_endLine = hitPoint.point - ((_endLine - transform.position).normalized * 0.0001f);
			} else {
				_endLine = target.transform.position;
			}
		}
		
		
		_lineRenderer.SetPosition (0, transform.position);
		_lineRenderer.SetPosition (1, _endLine);
		if (endEffect != null) {
			_instance.transform.position = _endLine;
			_instance.GetComponent<ParticleSystem>().transform.LookAt (transform.position);
		}

		// Both widths wobble by up to 0.001 each frame.
		_lineRenderer.SetWidth(laserStartWidth + Random.Range(-0.001f, 0.001f), LaserEndWidth + Random.Range(-0.001f, 0.001f));

		_lineRenderer.material.SetTextureOffset("_MainTex", (_lineRenderer.material.mainTextureOffset + new Vector2(Random.Range(0.01f, 0.02f), Random.Range(0.01f, 0.02f))));
	}
	
	#region IHarvestingEffect implementation
	public void Activate () {
		enabled = true;
		_collide = false;
		_lineRenderer.enabled = true;

		if (endEffect != null) {
			_instance.SetActive(true);
		}
	}

	public void Deactivate () {
		if (endEffect != null) {
			_instance.SetActive(false);
		}
		_lineRenderer.enabled = false;
		enabled = false;
	}

	public void SetDistance (float distance) {
	}

	public void SetTargetPosition (Transform target) {
		if (!_collide) 
		{
			_endLine = target.position;
			_collide = true;
		}
	}
	#endregion
}
