/*
 * Fires short laser bursts at target in a loop run by Invoke. Activate casts a ray toward a point
 * jittered by up to 0.1 on each axis, sets the end point, optionally spawns impact particles, and
 * schedules Deactivate after laserTime ±0.05 s. Deactivate hides the line and schedules Activate
 * again after 2 ±0.65 s. Update redraws only while the line is visible.
 */
using UnityEngine;

[RequireComponent (typeof(LineRenderer))]
public class LaserBuild : MonoBehaviour {

	public float laserStartWidth = 0.005f;
	public float laserTime = 0.2f;
	public float LaserEndWidth;

	private LineRenderer _lineRenderer;

	private GameObject _instance;
	public Color color = Color.red;
	public GameObject target;
	public Color SecondColor;
	public bool collisionEffect;

	Vector3 _endLine;

	bool _collide;

	void Start () {
		_lineRenderer = GetComponent<LineRenderer>();
		_lineRenderer.SetVertexCount(2);
		_lineRenderer.SetWidth(laserStartWidth, LaserEndWidth);

		_lineRenderer.SetColors(color, SecondColor);
		_lineRenderer.enabled = false;
		Invoke("Activate", 0);
	}

	void Update()
	{
		if(_lineRenderer.enabled) {
			SettingForLaser();
		}
	}

	void SettingForLaser () {
		_lineRenderer.SetPosition (0, transform.position);
		_lineRenderer.SetPosition (1, _endLine);
		
		_lineRenderer.SetWidth(laserStartWidth + Random.Range(-0.01f, 0.01f), LaserEndWidth + Random.Range(-0.02f, 0.02f));
	}

	public void Activate () {
		RaycastHit hitPoint = new RaycastHit();
		// The ray reaches 100 units; a miss ends the beam at target's position without the jitter.
		if (Physics.Raycast (transform.position, (target.transform.position + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f)) - transform.position).normalized, out hitPoint, 100)) {
			_endLine = hitPoint.point;
		}
		else {
			_endLine = target.transform.position;
		}

		if(collisionEffect) {
			ParticleContainer.AddParticleEffect(_endLine, ParticleContainer.particleShock, 15, 5);
			ParticleContainer.AddParticleEffect(_endLine, ParticleContainer.particleGlow, 2, 5, 0.7f, SecondColor);
		}

		_lineRenderer.enabled = true;
		Invoke("Deactivate", laserTime + Random.Range(-0.05f, 0.05f));
	}

	public void Deactivate () {
		_lineRenderer.enabled = false;
		Invoke("Activate", 2 + Random.Range(-0.65f, 0.65f));
	}
}
