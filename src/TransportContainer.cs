/*
 * In Awake, sets onStart on every transport in a storage group whose storage level in the initial
 * adapter data is at least 1. Groups for level-zero storages are left untouched.
 */
using UnityEngine;

public class TransportContainer : MonoBehaviour
{

	public hoMove [] transportForStorage1;
	public hoMove [] transportForStorage2;

	void Awake ()
	{
		if(AdaptersManager.Instance().InitialInfo.buildingsLevelAdapter.metallStorageLevel >= 1)
		{
			for(int i = 0; i < transportForStorage1.Length; i ++)
			{
				transportForStorage1[i].onStart = true;
			}
		}
		if(AdaptersManager.Instance().InitialInfo.buildingsLevelAdapter.crystallStorageLevel >= 1)
		{
			for(int i = 0; i < transportForStorage2.Length; i ++)
			{
				transportForStorage2[i].onStart = true;
			}
		}
	}
	
}
