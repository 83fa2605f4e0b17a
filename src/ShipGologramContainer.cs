/*
 * Shows one ship preview together with the shared conus object, and can hide both and bring them
 * back later. HidePrevGolo keeps curentActive rather than clearing it, which lets ShowBack restore
 * the same preview.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

public class ShipGologramContainer : MonoBehaviour {
		public GameObject Light1;
		public GameObject Light2;
		public GameObject Light3;
		public GameObject Heavy1;
		public GameObject Heavy2;
		public GameObject Heavy3;
		public GameObject conus;
		
		public GameObject curentActive;
		
		/// <summary>
		/// Switches the preview and the conus object together. Null returns early, so whatever
		/// preview is showing stays visible.
		/// </summary>
		public void ShowShip (ShipType type)
		{
				if (type == ShipType.Null) {
						return;
				}

				conus.SetActive (false);
				if (curentActive != null) {
						curentActive.SetActive (false);
				}
				// Any other type without a case keeps the previous preview as curentActive, and it
				// is shown again below.
				switch (type) {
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
				conus.SetActive (true);
				curentActive.SetActive (true);
		}

		public void HidePrevGolo ()
		{
				conus.SetActive (false);
				if (curentActive != null) {
						curentActive.SetActive (false);
				}
		}

		/// <summary>
		/// Shows again only if some preview was chosen before, so conus stays hidden until the
		/// first ShowShip.
		/// </summary>
		public void ShowBack ()
		{
				if (curentActive != null) {
						curentActive.SetActive (true);
						conus.SetActive (true);
				}
		}
	
}
