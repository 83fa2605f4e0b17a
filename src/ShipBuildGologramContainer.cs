/*
 * Keeps at most one of six ship preview objects active and remembers it in curentActive.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;
public class ShipBuildGologramContainer : MonoBehaviour {

		public GameObject Light1;
		public GameObject Light2;
		public GameObject Light3;
		public GameObject Heavy1;
		public GameObject Heavy2;
		public GameObject Heavy3;
		
		public GameObject curentActive;
	 
		public void ShowShip(ShipType type)
		{
				// Hides the previous preview before a new one is chosen.
				if (curentActive != null) {
						curentActive.SetActive (false);
				}

				// A type without a case leaves curentActive on the previous object, which the
				// check below then shows again.
				switch (type)
				{
						case ShipType.Light1:
								curentActive = Light1;
								break;
						case ShipType.Light2:
								curentActive = Light2;
								break;
						case ShipType.Light3:
								curentActive = Light3;
								break;
						case ShipType.Heavy1:
								curentActive = Heavy1;
								break;
						case ShipType.Heavy2:
								curentActive = Heavy2;
								break;
						case ShipType.Heavy3:
								curentActive = Heavy3;
								break;

				}
				if (curentActive != null) {
						curentActive.SetActive (true);
				}
		}

		/// <summary>
		/// Only hides; curentActive is kept, so the next ShowShip hides it first as usual.
		/// </summary>
		public void HideAllGolo() {
				if (curentActive != null) {
						curentActive.SetActive (false);
				}
		}
	
}
