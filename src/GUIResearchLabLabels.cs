/*
 * Same layout for a three-entry research menu: each index picks a left label, a right row of five,
 * five or six labels, and the matching button state.
 */
using UnityEngine;
	
public class GUIResearchLabLabels {
	
	//first lable must correspond with stictly the full name of the relative xml element in the ark xml
	private string[] leftMenuLables = {
		"Engine Technology",
		"Defence Technology",
		"Assault Technology"
	};
		
	private string[][] rightMenuLables = {
		new string[] {"Hyperspace Technology", "Hyperspace Drive", "Combustion Drive", "Impulse Drive", "Astrophys"},
		new string[] {"Computer Technology", "Shielding Technology", "Armour Technology", "Energy Technology", "Research Network"},
		new string[] {"Espionage Technology", "Weapon Technology", "Laser Technology", "Ion Technology", "Plasma Technology", "Graviton Technology"}
	};
	
	private RightMenuState[] rightMenuStates = {
		RightMenuState.FiveButtons,
		RightMenuState.FiveButtons,
		RightMenuState.SixButtons
	};
	
	
	
	public string[] getRigthLables(int currentActiveMenu) {
		// Logs the requested index before the lookup; values outside 0 to 2 throw
		// IndexOutOfRangeException.
		Debug.Log(currentActiveMenu);
		return rightMenuLables[currentActiveMenu];
	}
	
	/// <summary>
	/// Returns the field itself, so a caller's writes change it for later calls.
	/// </summary>
	public string[] getLeftLables() {
		return leftMenuLables;
	}
	
	public RightMenuState getRightMenuState(int currentActiveMenu) {
		return rightMenuStates[currentActiveMenu];
	}

}
