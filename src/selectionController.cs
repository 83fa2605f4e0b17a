/*
 * Static highlighting helpers for buildings, ships and cannons. Awake copies the inspector colors
 * and blink frequency into statics, so one instance must have woken before any helper is called.
 * On Android, press and release go to SelectBuilding or SelectBattleUnit on a child
 * HighlightingController, and the blink helpers return early. On other platforms the
 * HighlightableObject on the target itself is used. SelectFavoriteCannons tints each cannon's aura
 * by whether its armor type matches what the ship's attack type targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class selectionController : MonoBehaviour
{
	public Color colorInputDown = Color.cyan;
	public Color colorSelect1 = Color.cyan;
	public Color colorSelect2 = Color.cyan;
	public float blinkFrequency = 3;
	public Color colorFavoriteTarget = Color.cyan;
	public Color defaultAuraColor;
	private static Color _colorInputDown;
	private static Color _colorSelect1;
	private static Color _colorSelect2;
	private static float _blinkFrequency;
	private static Color _colorFavoriteTarget;
	private static Color _defaultAuraColor;
	
	
	void Awake() 
	{
		_colorInputDown = colorInputDown;
		_colorSelect1 = colorSelect1;
		_colorSelect2 = colorSelect2;
		_blinkFrequency = blinkFrequency;
		_colorFavoriteTarget = colorFavoriteTarget;
		_defaultAuraColor = defaultAuraColor;
	}

	void Update () 
	{
	}

	public static void buildingMouseDown(GameObject target)
	{
		if(UniverseSystemInfo.android)
		{
			target.GetComponentInChildren<HighlightingController>().SelectBuilding(true);
		}
		else
		{
			mouseDown(target);
		}
	}

	public static void buildingMouseUp(GameObject target)
	{
		if(UniverseSystemInfo.android)
		{
			target.GetComponentInChildren<HighlightingController>().SelectBuilding(false);
		}
		else
		{
			mouseUp(target);
		}
	}

	public static void shipMouseDown(GameObject target)
	{
		if(UniverseSystemInfo.android)
		{
			target.GetComponentInChildren<HighlightingController>().SelectBattleUnit(true);
		}
		else
		{
			mouseDown(target);
		}
	}

	public static void shipMouseUp(GameObject target)
	{
		if(UniverseSystemInfo.android)
		{
			target.GetComponentInChildren<HighlightingController>().SelectBattleUnit(false);
		}
		else
		{
			mouseUp(target);
		}
	}

	public static void MassSpellMouseDown(List<SimpleUnit> fleet)
	{
		foreach(SimpleUnit ship in fleet)
		{
			// Passes the child's own object, so on desktop mouseDown looks for HighlightableObject
			// on that child rather than on the ship root.
			shipMouseDown(ship.GetComponentInChildren<HighlightingController>().gameObject);
		}
	}

	public static void MassSpellMouseUp(List<SimpleUnit> fleet)
	{
		foreach(SimpleUnit ship in fleet)
		{
			shipMouseUp(ship.GetComponentInChildren<HighlightingController>().gameObject);
		}
	}

	private static void mouseDown(GameObject target)
	{
		if(!UniverseSystemInfo.android)
		{
			// Switches on a constant highlight in the press color, then reinitializes the
			// materials.
			target.GetComponent<HighlightableObject>().ConstantOnImmediate(_colorInputDown);
			target.GetComponent<HighlightableObject>().ReinitMaterials();
		}
	}
	
	private static void mouseUp(GameObject target)
	{
		if(!UniverseSystemInfo.android)
		{
			target.GetComponent<HighlightableObject>().ConstantOff();
		}
	}

	public static void blinking(GameObject target)
	{
		if(UniverseSystemInfo.android)
			return;
		// Only targets with a Build_Upgrade child blink, and that component's isBlinking flag
		// records the state.
		if(target.GetComponentInChildren<Build_Upgrade>())
		{
            target.GetComponent<HighlightableObject>().FlashingOn(_colorSelect1, _colorSelect2, _blinkFrequency);
          	target.GetComponentInChildren<Build_Upgrade>().isBlinking = true;
		}
	}
	
	public static void blinkingOff(GameObject target)
	{
		if(UniverseSystemInfo.android)
			return;
		if(target.GetComponentInChildren<Build_Upgrade>())
		{
			target.GetComponent<HighlightableObject>().Off();
			target.GetComponentInChildren<Build_Upgrade>().isBlinking = false;
		}
	}

	public static void blinkTutor(GameObject target)
	{		
		if(UniverseSystemInfo.android)
			return;
		// This changes the shared second color. Alpha 0 makes the flash alternate between select1
		// and transparent at frequency 1. Until blinkingTutorOff restores alpha 1, the regular
		// blinking helper also uses the transparent color.
		_colorSelect2.a = 0;
		target.GetComponent<HighlightableObject>().FlashingOn(_colorSelect1, _colorSelect2, 1);
	}
	
	public static void blinkingTutorOff(GameObject target)
	{
		if(UniverseSystemInfo.android)
			return;
		_colorSelect2.a = 1;

		target.GetComponent<HighlightableObject>().FlashingOff();
	}

	public static void SelectFavoriteCannons(UnitParam ship)
	{
		SimpleCannon[] cannons = BattleController.GetInstance().cannonsContainer.GetComponentsInChildren<SimpleCannon>();
		
		if(cannons != null && cannons.Length > 0)
		{
			foreach(SimpleCannon cannon in cannons)
			{
				// attackToArmor is indexed by the ship's attack type. A null ship resets every
				// cannon to the default aura and hides its Focus marker.
				if(ship != null && cannon.unitParam.armorType == AttackArmorType.attackToArmor[ship.attackType])
				{
					cannon.GetComponentInChildren<SlotLevelRef>().aura.GetComponent<Renderer>().material.SetColor("_TintColor", _colorFavoriteTarget);
					cannon.HealthBar.transform.FindChild("Focus").gameObject.SetActive(true);
				}
				else
				{
					cannon.GetComponentInChildren<SlotLevelRef>().aura.GetComponent<Renderer>().material.SetColor("_TintColor", _defaultAuraColor);
					cannon.HealthBar.transform.FindChild("Focus").gameObject.SetActive(false);
				}
			}
		}
	}
}
