/*
 * Supplies the labels for a two-level menu as three parallel arrays, so one menu index selects a
 * left label, its row of right labels and that row's button state.
 */
using UnityEngine;
	
public class GUIArkMenusLabels {
	
	//first lable must correspond with stictly the full name of the relative xml element in the ark xml
	private string[] leftMenuLables = {
		"Resource Buildings",
		"Energy",
		"Warfare",
		"Facilities"
	};
		
	/// <summary>
	/// Row lengths 6, 3, 5 and 4 line up with the states below, so changing a row means changing
	/// its state too.
	/// </summary>
	private string[][] rightMenuLables = {
		new string[] {"Titanium mine", "Silicium Mine", "Helium Synthes", "Metal Storage", "Crystal Storage", "Deuter Storage"},
		new string[] {"Solar Plant", "Nuclear Reactor", "Solar Satelite"},
		new string[] {"Missile Silo", "Small Shield Dome", "Large Shield Dome", "Anti-Balistic Missile", "Interplanetary Missiles"},
		new string[] {"Research Laboratory", "Robotics Factory", "Nanite Factory", "ShipYard"}
	};

	private RightMenuState[] rightMenuStates = {
		RightMenuState.SixButtons,
		RightMenuState.TreeButtons,
		RightMenuState.FiveButtons,
		RightMenuState.FourButtons
	};
	
	
	/// <summary>
	/// Indexes the array directly, so an index outside 0 to 3 throws IndexOutOfRangeException.
	/// </summary>
	public string[] getRigthLables(int currentActiveMenu) {
		return rightMenuLables[currentActiveMenu];
	}
	
	/// <summary>
	/// Returns the field itself, so a caller that writes into the array changes the labels for
	/// every later call.
	/// </summary>
	public string[] getLeftLables() {
		return leftMenuLables;
	}
	
	public RightMenuState getRightMenuState(int currentActiveMenu) {
		return rightMenuStates[currentActiveMenu];
	}

}
