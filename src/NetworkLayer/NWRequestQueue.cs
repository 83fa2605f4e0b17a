/*
 * List-backed FIFO queue. GetRequestIfExist looks at the head and remembers it, and DequeueRequest
 * later removes that remembered request, so the head stays queued until its outcome is known.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NetworkLayer
{
	public class NWRequestQueue
	{
		List<NWRequest> _requestQueue;
		NWRequest _requestInProcess;
		
		public NWRequestQueue()
		{
			_requestQueue = new List<NWRequest>();
		}
		
		public List<NWRequest> Requests{
			get
			{
				return _requestQueue;
			}
		}
		
		public void EnqueueRequest(NWRequest request)
		{
			_requestQueue.Add(request);
		}
		
		public NWRequest GetRequestIfExist()
		{
			if (_requestQueue.Count == 0)
			{
				return null;
			}
			
			_requestInProcess = _requestQueue[0];
			return _requestInProcess;
		}
		
		public void DequeueRequest()
		{
			_requestQueue.Remove(_requestInProcess);
		}
		
		public void Clear()
		{
			_requestQueue.Clear();
		}
	}
}
