/*
 * Holds a request's form and the JSON it came from; ChangeSID rewrites both.
 */
using UnityEngine;

namespace NetworkLayer
{
	public class NWRequestData
	{
		public WWWForm RequestWWWForm;
		public string RequestDataForm;
		
		public NWRequestData (WWWForm requestWWWForm, string requestDataForm)
		{
			RequestWWWForm = requestWWWForm;
			RequestDataForm = requestDataForm;
		}
	}
}
