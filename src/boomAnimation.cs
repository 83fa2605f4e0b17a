/*
 * Swaps each ship's intact model for its cut version.
 */
using UnityEngine;

public class boomAnimation : MonoBehaviour
{
	public GameObject destroyer_cut;

	public GameObject destroyer;

	public GameObject battleShip_cut;

	public GameObject battleShip;

	public GameObject battleCruser_cut;

	public GameObject battleCruser;

	/// <summary>
	/// Start shows all three intact ships and hides the cut versions.
	/// </summary>
	private void Start()
	{
		this.destroyer_cut.SetActive(false);
		this.destroyer.SetActive(true);
		this.battleShip_cut.SetActive(false);
		this.battleShip.SetActive(true);
		this.battleCruser_cut.SetActive(false);
		this.battleCruser.SetActive(true);
	}

	/// <summary>
	/// W, Q and E trigger the destroyer, battleship and cruiser swaps. Each swap is one-way, and
	/// nothing here restores an intact model.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.W))
		{
			this.boom();
		}
		if (Input.GetKeyDown(KeyCode.Q))
		{
			this.boomSh();
		}
		if (Input.GetKeyDown(KeyCode.E))
		{
			this.boomCr();
		}
	}

	private void boom()
	{
		this.destroyer.SetActive(false);
		this.destroyer_cut.SetActive(true);
	}

	private void boomSh()
	{
		this.battleShip.SetActive(false);
		this.battleShip_cut.SetActive(true);
	}

	private void boomCr()
	{
		this.battleCruser.SetActive(false);
		this.battleCruser_cut.SetActive(true);
	}
}
