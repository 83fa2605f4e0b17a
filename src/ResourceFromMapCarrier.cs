/*
 * Spawns a carrier prefab for one of two resources and shows or hides it. The decision depends on
 * the matching storage's level, visit mode and the entity manager's gather flag for that resource.
 * Start sets everything up, and ChangeCarrierState then polls every three seconds to bring the
 * carrier back once it can gather.
 */
using UnityEngine;

public class ResourceFromMapCarrier : MonoBehaviour
{
	public GameObject carrier;
	public bool res1;
	public CarrierAnimation carrierControll;
	
	AbstractEconomicsObjectModel storage1Model;
	AbstractEconomicsObjectModel storage2Model;
	
	void Start()
	{
		if(res1)
		{
			// res1 picks the prefab loaded from Resources. The same flag later selects the storage
			// model, the gather flag and carrierNum.
			carrier = Instantiate(Resources.Load("CarrierRes1")) as GameObject;
		}
		else
		{
			carrier = Instantiate(Resources.Load("CarrierRes2")) as GameObject;
		}
		carrierControll = carrier.GetComponentInChildren<CarrierAnimation>();
		carrierControll.startPos = carrier.transform.position;
		carrierControll.startRot = carrier.transform.rotation;
		// Polling is scheduled before the storage models are looked up. This works because the
		// first call comes one second later, after Start has finished.
		InvokeRepeating("ChangeCarrierState", 1f, 3f);
		
		// Takes the first registered building controller whose exact runtime type is the storage
		// controller. A subclass of that controller would not match.
		storage1Model = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Storage1Controller))).Model;
		storage2Model = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Storage2Controller))).Model;
		InitCarrierState();
	}
	
	/// <summary>
	/// Sets carrierNum, then either activates the carrier or hides it. When active, it is shown
	/// only if gathering is allowed. It is hidden, along with its harv object and a cleared
	/// showedCarrier, when the storage level is 0 or in visit mode.
	/// </summary>
	public void InitCarrierState()
	{
		if(carrierControll != null)
		{
			if(res1)
			{
				carrierControll.carrierNum = 1;
				if(storage1Model.Level > 0 && !UniverseSystemInfo.visit)
				{
					carrier.SetActive(true);
					if( EntityManager.GetInstance().CanGatherRes1Map)
					{					
						carrierControll.showCarrier();
					}
				}
				else
				{
					carrierControll.harv.SetActive(false);
					carrier.SetActive(false);
					carrierControll.showedCarrier = false;
				}
			}
			else
			{
				carrierControll.carrierNum = 2;
				if(storage2Model.Level > 0 && !UniverseSystemInfo.visit)
				{
					carrier.SetActive(true);
					if( EntityManager.GetInstance().CanGatherRes2Map)
					{					
						carrierControll.showCarrier();
					}
				}
				else
				{
					carrierControll.harv.SetActive(false);
					carrier.SetActive(false);
					carrierControll.showedCarrier = false;
				}
			}
		}
	}
	
	public void ChangeCarrierState()
	{
		if(carrier != null)
		{
			if( res1)
			{
				if(EntityManager.GetInstance().CanGatherRes1Map && storage1Model.Level > 0 && !UniverseSystemInfo.visit)
				{
					// Shows the carrier only when it is not already shown, so the arrival sound
					// plays once per appearance. showedCarrier must be false again before the
					// sound can repeat.
					if(!carrierControll.showedCarrier && storage1Model.Level > 0)
					{
						carrier.SetActive(true);
						carrierControll.showCarrier();
						AudioListSystem.container.Play(AudioListSystem.container.resourceFromMapArrived);
					}
				}
			}
			else
			{
				if(EntityManager.GetInstance().CanGatherRes2Map && storage2Model.Level > 0 && !UniverseSystemInfo.visit)
				{
					if(!carrierControll.showedCarrier && storage2Model.Level > 0)
					{
						carrier.SetActive(true);
						carrierControll.showCarrier();
						AudioListSystem.container.Play(AudioListSystem.container.resourceFromMapArrived);
					}
				}
			}
		}
	}
}
