/*
 * Finds the "InteractiveObjects" container on start and then polls PriceRepeate once per second,
 * after a one-second delay, checking isVisible.
 */
using UnityEngine;

public class GUIBaseWindow : GenericPopup 
{
	public Rect windowRect = new Rect(10, 50, 300, 200);
    public Texture2D B1;
	public Texture2D B2;
	public Texture2D T1;
	public Texture2D T2;
	public Texture2D icon;

	public bool popup1;
	public bool resInfo;

	
	private float BuildingTime;

	public State stats;
    
	private int metalCost;
	private int crystalCost;
	private int deitrCost;

	protected override void Start ()
    {
		container = GameObject.Find("InteractiveObjects");
		InvokeRepeating("PriceRepeate", 1, 1);
	}

	private void PriceRepeate()
	{
		if (isVisible)
        { 
		}
	}
}
