/*
 * Builds and dispatches network requests. SendRequest packs the form data, wraps it with the URL
 * and request type in an NWRequest sent as POST whatever the type, attaches the success callback
 * and hands the request to the broker.
 */
using System;
using System.Collections.Generic;

namespace NetworkLayer
{
	public class NWManager
	{
		public NWBroker _broker;
		public NWDataPacker _dataPacker;
		public NWDataUnpacker _dataUnpacker;

		public NWManager()
		{
			_broker = new NWBroker();
			_dataPacker = new NWDataPacker();
			_dataUnpacker = new NWDataUnpacker();
		}

		public void SendRequest(string url, Dictionary<string, string> data, NWRequestType requestType, Action<NWRequest> onSuccess)
		{
			NWRequest request = new NWRequest("POST", url, _dataPacker.PackRequestData(data), requestType);
			// The callback is set before HandleRequest so it is in place by the time the broker
			// can complete the request.
			request.OnRecievedSuccessfullyAction = onSuccess;
			_broker.HandleRequest(request);
		}
	}
}
