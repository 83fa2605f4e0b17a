/*
 * Routes each NWRequest by its NWRequestType. HandleRequest records the request, subscribes to its
 * three outcome events and then sends it in one of three ways: directly, through a one-at-a-time
 * queue, or while raising the blocking counter. The response handlers retry the request, advance
 * the queue, release blocking and delete copies stored in DatabaseManager. Queue-type requests
 * share one NWRequestQueue, and only its head is in flight. BlockRequestsCount drives the
 * block-screen flag, which is held back while timed-out requests are pending.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DataLayer;
using Boomlagoon.JSON;
using LitJson;

namespace NetworkLayer
{
	public class NWBroker
	{
		/// <summary>
		/// Both limits are compared with SendTryCount, which counts the first send. With 5, a
		/// request is sent up to six times before HandleRequestWithMaxTryCount drops it.
		/// </summary>
		const int _timeoutMaxTryCount = 5;
		const int _errorMaxTryCount = 5;

	
		/// <summary>
		/// Shared by Queue, BlockQueue and BlockQueueImmediate requests; only its head is ever
		/// sent.
		/// </summary>
		NWRequestQueue _requestQueue;
		List<NWRequest> _allProcessingRequests;
		
		/// <summary>
		/// True while the queue head has been sent and is not yet resolved; InvokeQueueRequest
		/// sends nothing while it is set.
		/// </summary>
		bool _isQueueRequestInWork;
		
		/// <summary>
		/// Requests whose latest attempt timed out; when this list empties, the timeout panel flag
		/// is cleared.
		/// </summary>
		List<NWRequest> _timeoutFailedRequests;
	
		
		/// <summary>
		/// Each increment must be matched by one decrement on success, retry, try limit or
		/// breakdown, or the screen stays up.
		/// </summary>
		int _blockRequestsCount;
		bool _isBlockRequestScreenEnable;
		bool _isAuthorizing;
		bool _isTimeoutErrorPanelShown;
		
		public NWBroker()
		{
			_requestQueue = new NWRequestQueue();
			_allProcessingRequests = new List<NWRequest>();
			_timeoutFailedRequests = new List<NWRequest>();
		}
		
		public void OnDestroy()
		{
		}
		
		/// <summary>
		/// Every assignment re-evaluates the screen. Example: two Block requests raise the count to
		/// 2, the first success lowers it to 1 and the screen stays, and the second lowers it to 0
		/// and hides it.
		/// </summary>
		int BlockRequestsCount 
		{
			get
			{
				return _blockRequestsCount;
			}
			
			set
			{
				_blockRequestsCount = value;
				if (_blockRequestsCount > 0)
				{
					ShowBlockRequestScreen();
				}
				else
				{
					HideBlockRequestScreen();
				}
			}
		}
	
		void ShowBlockRequestScreen()
		{
			// The block screen is not raised while the timeout panel flag is set;
			// CheckForHideTimeoutPopUp raises it later if blocking is still needed.
			if (_isBlockRequestScreenEnable || _isTimeoutErrorPanelShown)
			{
				return;
			}
			
			_isBlockRequestScreenEnable = true;			
		}
		
		void HideBlockRequestScreen()
		{
			if (!_isBlockRequestScreenEnable)
			{
				return;
			}
			
			_isBlockRequestScreenEnable = false;
		}
		
		/// <summary>
		/// Breaks every in-flight request so that its pending callback is ignored, then empties the
		/// queue and the timeout list. Setting the counter to 0 hides the screen.
		/// </summary>
		public void BreakDownAllRequestInProcessing()
		{
			for (int i = 0; i < _allProcessingRequests.Count; i++) 
			{
				NWRequest request = _allProcessingRequests[i];
				BreakDownRequest(request);
			}
			
			_allProcessingRequests.Clear();
			_requestQueue.Clear();
			
			_isTimeoutErrorPanelShown = false;
			_timeoutFailedRequests.Clear();
			
			BlockRequestsCount = 0;
		}
		
		/// <summary>
		/// Undoes the counter and flags that the request's type set when it was handled, then marks
		/// the request Broken so that Send and its callback do nothing.
		/// </summary>
		public void BreakDownRequest(NWRequest request)
		{ 
			switch(request.RequestType)
			{
				case NWRequestType.Auth:
					BlockRequestsCount--;
					_isAuthorizing = false;
					break;
					
				case NWRequestType.Typical:
					break;
				
				case NWRequestType.Simple:
					break;
					
				case NWRequestType.Queue:
					_requestQueue.DequeueRequest();
					_isQueueRequestInWork = false;
					break;

				case NWRequestType.Block:
					BlockRequestsCount--;
					break;
					
				case NWRequestType.AuthOnStart:
					_isAuthorizing = false;
					break;
					
				case NWRequestType.BlockQueue:
					// A BlockQueue request counts as blocking only once InvokeQueueRequest has
					// sent it, so the counter is lowered only in the Sending state.
					if (request.State == NWRequestState.Sending)
					{
						BlockRequestsCount--;
					}
					
					_requestQueue.DequeueRequest();
					_isQueueRequestInWork = false;
					break;
					
				case NWRequestType.BlockQueueImmediate:
					BlockRequestsCount--;
					_requestQueue.DequeueRequest();
					_isQueueRequestInWork = false;
					break;
			}
			
			request.BreakDownRequest();
		}
		
		public bool ProsessAllRequestsFormDatabase()
		{
			bool isQueueWasSet = false;
			return isQueueWasSet;
		}
		
		/// <summary>
		/// Events are attached before dispatch because the type handlers send at once.
		/// </summary>
		public void HandleRequest(NWRequest request)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log(string.Format("NWBROKER!! START HANDLE REQUEST URL: {0}, TYPE: {1}", request.URL, request.RequestType));
			}
			_allProcessingRequests.Add(request);
			
			request.OnRecieveResponceFailedEvent += HandleOnRecieveResponceFailedEvent;
			request.OnRecieveResponceSuccessfullyEvent += HandleRecieveResponceSuccessfullyEvent;
			request.OnRecieveResponceFailedByTimeoutEvent += HandleOnRecieveResponceFailedByTimeoutEvent;
			
			
	
			switch(request.RequestType)
			{
				case NWRequestType.Typical:
					HandleTypicalRequest(request);
					break;
				
				case NWRequestType.Simple:
					HandleSimpleRequest(request);
					break;
				
				case NWRequestType.Queue:
					HandleQueueRequest(request);
					break;
					
				case NWRequestType.Block:
					HandleBlockRequest(request);
					break;
					
				case NWRequestType.AuthOnStart:
					HandleAuthOnStartRequest(request);
					break;
					
				case NWRequestType.Auth:
					HandleAuthRequest(request);
					break;
					
				case NWRequestType.BlockQueue:
					HandleBlockQueueRequest(request);
					break;

				case NWRequestType.BlockQueueImmediate:
					HandleBlockQueueImmediateRequest(request);
					break;
			}
		}
		
		void HandleTypicalRequest(NWRequest request)
		{
			request.Send();
		}
		
		/// <summary>
		/// Simple, Queue, Block and both BlockQueue types are stored through DatabaseManager and
		/// deleted again on success or at the try limit; Typical and the auth types are not stored.
		/// </summary>
		void HandleSimpleRequest(NWRequest request)
		{
			request.Send();
			MonoSingleton<DatabaseManager>.Instance.SetOrUpdateRequest(request);
		}
		
		void HandleQueueRequest(NWRequest request)
		{
			_requestQueue.EnqueueRequest(request);
			
			InvokeQueueRequest();
			MonoSingleton<DatabaseManager>.Instance.SetOrUpdateRequest(request);
		}
		
		/// <summary>
		/// The head stays in the list until success, the try limit or breakdown dequeues it, so
		/// after a failure the next call sends the same head again. A BlockQueue request raises the
		/// counter on each of these sends.
		/// </summary>
		void InvokeQueueRequest()
		{
			if (_isQueueRequestInWork)
			{
				return;
			}
			
			NWRequest request = _requestQueue.GetRequestIfExist();
			if (request != null) 
			{
				if (request.RequestType == NWRequestType.BlockQueue)
				{
					BlockRequestsCount++;
				}
				
				_isQueueRequestInWork = true;
				request.Send();
			}
		}
		
		void HandleBlockRequest(NWRequest request)
		{
			BlockRequestsCount++;
			request.Send();
			MonoSingleton<DatabaseManager>.Instance.SetOrUpdateRequest(request);
		}
		
		void HandleAuthRequest(NWRequest request)
		{
			// An auth request that arrives while another is in flight is not sent.
			if (_isAuthorizing)
			{
				return;
			}
			
			BlockRequestsCount++;
			_isAuthorizing = true;
			
			request.Send();
		}
		
		void HandleAuthOnStartRequest(NWRequest request)
		{
			if (_isAuthorizing)
			{
				return;
			}
			
			_isAuthorizing = true;
			
			request.Send();
			
		}		
		
		void HandleBlockQueueRequest(NWRequest request)
		{
			_requestQueue.EnqueueRequest(request);
			InvokeQueueRequest();
			
			MonoSingleton<DatabaseManager>.Instance.SetOrUpdateRequest(request);
		}
		
		void HandleBlockQueueImmediateRequest(NWRequest request)
		{
			// Blocking starts at enqueue time, even if other queue requests are ahead of this one.
			BlockRequestsCount++;
			
			_requestQueue.EnqueueRequest(request);
			InvokeQueueRequest();
			
			MonoSingleton<DatabaseManager>.Instance.SetOrUpdateRequest(request);
		}
		
		/// <summary>
		/// When the resolved request was the last timed-out one, the timeout panel flag is cleared
		/// and the block screen is restored if blocking requests remain.
		/// </summary>
		void CheckForHideTimeoutPopUp(NWRequest request)
		{
			if (_timeoutFailedRequests.Remove(request))
			{
				int count = _timeoutFailedRequests.Count;
				if (count == 0)
				{
					_isTimeoutErrorPanelShown = false;
					if (BlockRequestsCount > 0)
					{
						ShowBlockRequestScreen();
					}
				}
			}
		}
		
		void HandleOnRecieveResponceFailedByTimeoutEvent(NWRequest request)
		{
			// Example: after the sixth send SendTryCount is 6, which exceeds 5, so the request is
			// given up instead of retried.
			if (request.SendTryCount > _timeoutMaxTryCount)
			{
				HandleRequestWithMaxTryCount(request);
				return;
			}

			switch(request.RequestType)
			{
				case NWRequestType.Typical:
				case NWRequestType.Simple:
					request.Send();
					break;
					
				case NWRequestType.Block:
					request.Send();
					break;
					
				case NWRequestType.Auth:
				case NWRequestType.AuthOnStart:
					request.Send();
					break;
					
				// The counter is lowered here because InvokeQueueRequest raises it again when it
				// resends this head, which was never dequeued.
				case NWRequestType.BlockQueue:
					BlockRequestsCount--;
					_isQueueRequestInWork = false;
					InvokeQueueRequest();
					break;
					
				case NWRequestType.Queue:
				case NWRequestType.BlockQueueImmediate:
					_isQueueRequestInWork= false;
					InvokeQueueRequest();
					break;
				default:
					break;
			}
			
			// Contains keeps each request listed once across repeated timeouts.
			if (!_timeoutFailedRequests.Contains(request))
			{
				_timeoutFailedRequests.Add(request);
			}
			
			// The block screen is hidden so that it does not cover the timeout panel.
			if (!_isTimeoutErrorPanelShown)
			{
				_isTimeoutErrorPanelShown = true;
				if (BlockRequestsCount > 0)
				{
					HideBlockRequestScreen();
				}
			}
		}
		
		
		void HandleRecieveResponceSuccessfullyEvent(NWRequest request)
		{
			_allProcessingRequests.Remove(request);
			switch(request.RequestType)
			{
				case NWRequestType.Typical:
					break;
				
				case NWRequestType.Simple:
					MonoSingleton<DatabaseManager>.Instance.DeleteRequest(request);
					break;
				
				case NWRequestType.Queue:
					_requestQueue.DequeueRequest();
					_isQueueRequestInWork = false;
					InvokeQueueRequest();
					MonoSingleton<DatabaseManager>.Instance.DeleteRequest(request);
					break;
					
				case NWRequestType.Block:
					BlockRequestsCount--;
					MonoSingleton<DatabaseManager>.Instance.DeleteRequest(request);
					break;
					
				case NWRequestType.Auth:
					BlockRequestsCount--;
					_isAuthorizing = false;
					break;
					
				case NWRequestType.AuthOnStart:
					_isAuthorizing = false;
					break;
					
				// The request is dequeued before InvokeQueueRequest so that the next request is
				// sent, not this one.
				case NWRequestType.BlockQueue:
				case NWRequestType.BlockQueueImmediate:
					BlockRequestsCount--;
					_requestQueue.DequeueRequest();
					_isQueueRequestInWork = false;
					InvokeQueueRequest();
					MonoSingleton<DatabaseManager>.Instance.DeleteRequest(request);
					break;
				default:
					break;
			}
			
			CheckForHideTimeoutPopUp(request);
		}
		
		/// <summary>
		/// NWErrorHandler sees the status on every failed attempt, including attempts that will be
		/// retried. These failures do not touch the timeout list.
		/// </summary>
		void HandleOnRecieveResponceFailedEvent(NWRequest request)
		{
			int status = request.Response.status;
			
			NWErrorHandler.HandleError(status);
			
			if (request.SendTryCount > _errorMaxTryCount)
			{
				HandleRequestWithMaxTryCount(request);
				return;
			}
			
			switch(request.RequestType)
			{
				case NWRequestType.Typical:
				case NWRequestType.Simple:
					request.Send();
					break;
					
				case NWRequestType.Block:
					request.Send();
					break;
					
				case NWRequestType.Auth:
				case NWRequestType.AuthOnStart:
					// Failed authorization is retried and keeps _isAuthorizing set until
					// the try limit is passed.
					request.Send();
					break;
					
				case NWRequestType.BlockQueue:
					BlockRequestsCount--;
					_isQueueRequestInWork = false;
					InvokeQueueRequest();
					break;
					
				case NWRequestType.Queue:
				case NWRequestType.BlockQueueImmediate:
					_isQueueRequestInWork = false;
					InvokeQueueRequest();
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Applies the same releases as a success, but the request's result is dropped.
		/// </summary>
		void HandleRequestWithMaxTryCount(NWRequest request)
		{
			_allProcessingRequests.Remove(request);
			if (Debug.isDebugBuild)
			{
				Debug.Log("REQUEST exceeded max try count. Description: " + request.Description());
			}
			
			switch(request.RequestType)
			{
				case NWRequestType.Typical:
					break;
				
				case NWRequestType.Simple:
					MonoSingleton<DatabaseManager>.Instance.DeleteRequest(request);
					break;
					
				case NWRequestType.Block:
					BlockRequestsCount--;
					MonoSingleton<DatabaseManager>.Instance.DeleteRequest(request);
					break;
					
				case NWRequestType.Auth:	
					BlockRequestsCount--;
					_isAuthorizing = false;
					break;
					
				case NWRequestType.AuthOnStart:
					_isAuthorizing = false;
					break;
					
				case NWRequestType.Queue:
					_isQueueRequestInWork = false;
					_requestQueue.DequeueRequest();
					
					InvokeQueueRequest();
					MonoSingleton<DatabaseManager>.Instance.DeleteRequest(request);
					break;
				
				case NWRequestType.BlockQueue:
				case NWRequestType.BlockQueueImmediate:
					BlockRequestsCount--;
					_isQueueRequestInWork = false;
					_requestQueue.DequeueRequest();
					
					InvokeQueueRequest();
					MonoSingleton<DatabaseManager>.Instance.DeleteRequest(request);
					break;
				default:
					break;
			}
			
			CheckForHideTimeoutPopUp(request);
		}
	}
}
