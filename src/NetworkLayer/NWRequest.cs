/*
 * Wraps one HTTPScripts.Request with a type, a state, a try counter and a unique id, all used by
 * the broker. Send counts the attempt and passes RequestCallback, which sorts the result into
 * timeout (no response), success (status 200) or failure and raises the matching event.
 * BreakDownRequest marks the request Broken, so later Send calls and pending callbacks do nothing.
 * Requests built from a JSON string keep that string so that ChangeSID can rewrite the SID and
 * rebuild the HTTP request.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using HTTPScripts;
using Boomlagoon.JSON;
using LitJson;

namespace NetworkLayer
{
	public class NWRequest
	{
		/// <summary>
		/// Raised for every received response, before the success or failure event.
		/// </summary>
		public delegate void OnRecieveResponce(NWRequest request);
		public event OnRecieveResponce OnRecieveResponceEvent;

		public delegate void OnRecieveResponceSuccessfully(NWRequest request);
		public event OnRecieveResponceSuccessfully OnRecieveResponceSuccessfullyEvent;
		
		public delegate void OnRecieveResponceFailed(NWRequest request);
		public event OnRecieveResponceFailed OnRecieveResponceFailedEvent;
		
		public delegate void OnRecieveResponceFailedByTimeout(NWRequest request);
		public event OnRecieveResponceFailedByTimeout OnRecieveResponceFailedByTimeoutEvent;
		
		/// <summary>
		/// Invoked only for status 200, after OnRecieveResponceSuccessfullyEvent.
		/// </summary>
		public Action<NWRequest> OnRecievedSuccessfullyAction;

		string _method;
		
			
		NWRequestType _requestType = NWRequestType.Simple;
		
		NWRequestData _requestData;
		NWRequestState _requestState;
		HTTPScripts.Request _httpRequest;
		string _url;
		string _uniqueID;
		int _sendTryCount;
		
		
		/// <summary>
		/// When uniqueID is null or empty, a new GUID string is assigned; otherwise the given id is
		/// kept.
		/// </summary>
		public NWRequest(string method, string uri, byte[] postData, Dictionary<string, string> headers, NWRequestType requestType = NWRequestType.Typical, string uniqueID = "" )
		{
			_method = method;
			_httpRequest = new Request(method, uri, postData, headers);
			_requestType = requestType;
			_requestState = NWRequestState.Created;
			
			_url = uri;
			if (string.IsNullOrEmpty(uniqueID))
			{
				_uniqueID = System.Guid.NewGuid().ToString();
			}
			else
			{
				_uniqueID = uniqueID;
			}
		}
		
		public NWRequest(string method, string uri, NWRequestType requestType = NWRequestType.Typical, string uniqueID = "" )
		{
			_method = method;
			_httpRequest = new Request(method, uri);
			_requestType = requestType;
			_requestState = NWRequestState.Created;
			
			_url = uri;
			if (string.IsNullOrEmpty(uniqueID))
			{
				_uniqueID = System.Guid.NewGuid().ToString();
			}
			else
			{
				_uniqueID = uniqueID;
			}
		}
		
		public NWRequest(string method, string uri, bool useCache, NWRequestType requestType = NWRequestType.Typical, string uniqueID = "")
		{
			_method = method;
			_httpRequest = new Request(method, uri, useCache);
			_requestType = requestType;
			_requestState = NWRequestState.Created;
			
			_url = uri;
			if (string.IsNullOrEmpty(uniqueID))
			{
				_uniqueID = System.Guid.NewGuid().ToString();
			}
			else
			{
				_uniqueID = uniqueID;
			}
		}
		
		public NWRequest(string method, string uri, byte[] bytes, NWRequestType requestType = NWRequestType.Typical, string uniqueID = "")
		{
			_method = method;
			_httpRequest = new Request(method, uri, bytes);
			_requestType = requestType;
			_requestState = NWRequestState.Created;
			
			_url = uri;
			if (string.IsNullOrEmpty(uniqueID))
			{
				_uniqueID = System.Guid.NewGuid().ToString();
			}
			else
			{
				_uniqueID = uniqueID;
			}
		}
		
		public NWRequest(string method, string uri, WWWForm form, NWRequestType requestType = NWRequestType.Typical, string uniqueID = "")
		{
			_method = method;
			_httpRequest = new Request(method, uri, form);
			_requestType = requestType;
			_requestState = NWRequestState.Created;
			
			_url = uri;
			if (string.IsNullOrEmpty(uniqueID))
			{
				_uniqueID = System.Guid.NewGuid().ToString();
			}
			else
			{
				_uniqueID = uniqueID;
			}
		}
		
		public NWRequest(string method, string uri, NWRequestData requestData, NWRequestType requestType = NWRequestType.Typical, string uniqueID = "")
		{
			_method = method;
			_requestData = requestData;
			_httpRequest = new Request(method, uri, requestData.RequestWWWForm);
			_requestType = requestType;
			_requestState = NWRequestState.Created;
			
			_url = uri;
			if (string.IsNullOrEmpty(uniqueID))
			{
				_uniqueID = System.Guid.NewGuid().ToString();
			}
			else
			{
				_uniqueID = uniqueID;
			}
		}
		
		/// <summary>
		/// Stores both the JSON and the form converted from it in NWRequestData, which ChangeSID
		/// later reads and rewrites.
		/// </summary>
		public NWRequest(string method, string uri, string requestDataString, NWRequestType requestType = NWRequestType.Typical, string uniqueID = "")
		{
			_method = method;			
			WWWForm requestWWWForm = ConverJSON(requestDataString);
			_httpRequest = new Request(method, uri, requestWWWForm);
			_requestType = requestType;
			_requestState = NWRequestState.Created;
			
			_url = uri;
			_requestData = new NWRequestData(requestWWWForm, requestDataString);
			if (string.IsNullOrEmpty(uniqueID))
			{
				_uniqueID = System.Guid.NewGuid().ToString();
			}
			else
			{
				_uniqueID = uniqueID;
			}
		}
		
		/// <summary>
		/// Unlike the other constructors, this one defaults to Simple.
		/// </summary>
		public NWRequest(string method, string uri, Hashtable data, NWRequestType requestType = NWRequestType.Simple)
		{
			_httpRequest = new Request(method, uri, data);
			_requestType = requestType;
			_requestState = NWRequestState.Created;
			
			_url = uri;
		}
		
		#region properties
		public string Method {
			get {
				return _method;
			}
		}
		
		public NWRequestData RequestData {
			get {
				return _requestData;
			}
		}
		
		public Response Response {
			get {
				return _httpRequest.response;
			}
		}
		
		public Request Request {
			get {
				return _httpRequest;
			}
		}
		
		public NWRequestType RequestType {
			get {
				return _requestType;
			}
		}
		
		public NWRequestState State {
			get {
				return _requestState;
			}
		}
		
		public string URL {
			get {
				return _url;
			}
		}
		
		public string UniqueID {
			get {
				return _uniqueID;
			}
		}
		
		/// <summary>
		/// Counts the Send calls that actually sent, including the first; calls on a broken request
		/// add nothing.
		/// </summary>
		public int SendTryCount {
			get {
				return _sendTryCount; 
			}
		}
		#endregion
		
		#region NWRequest methods
		
		public string Description()
		{
			string description = string.Empty;
			
			description += "URL: " + URL + "\n";
			
			if (RequestData != null)
			{
				description += "RequestData: " + RequestData.RequestDataForm + "\n";
			}
			
			
			return description;
		}
		
		public void BreakDownRequest()
		{
			_requestState = NWRequestState.Broken;			
		}
		
		/// <summary>
		/// Does nothing unless JSON request data exists. The SID is written only when the key is
		/// already present. The JSON is then converted to a new form and a new HTTPScripts.Request
		/// replaces the old one, so this must run before the next Send to take effect.
		/// </summary>
		public void ChangeSID(string newSIDValue)
		{			
			if (RequestData != null && !string.IsNullOrEmpty(RequestData.RequestDataForm))
			{
				string oldRequestDataForm = RequestData.RequestDataForm;
				if (Debug.isDebugBuild)
				{
					Debug.Log("REQUEST: " + URL);
					Debug.Log("BEFORE CHANGED SID FORM: " + oldRequestDataForm);
				}
				
				JSONObject requestData = JSONObject.Parse(oldRequestDataForm);
				if (requestData.ContainsKey("SID"))
				{
					requestData.Add("SID", newSIDValue);
				}
				
				string resultRequestDataString = requestData.ToString();
				
				if (Debug.isDebugBuild)
				{
					Debug.Log("CHANGED SID FORM: " + resultRequestDataString);
				}
				
				
				WWWForm resultRequestWWWForm = ConverJSON(resultRequestDataString);
				
				RequestData.RequestDataForm = resultRequestDataString;
				RequestData.RequestWWWForm = resultRequestWWWForm;
				_httpRequest = new Request(Method, URL, resultRequestWWWForm);
			}
		}
		
		/// <summary>
		/// Each top-level value is turned into text and every double quote is removed, including
		/// those inside nested values. Example: {"SID":"abc","n":5} becomes the fields SID=abc and
		/// n=5.
		/// </summary>
		WWWForm ConverJSON(string dataString)
		{
			WWWForm requestWWWForm = new WWWForm();
			JSONObject requestData = JSONObject.Parse(dataString);
			foreach (KeyValuePair<string, JSONValue> item in requestData) 
			{
				string key = item.Key;
				string valueString = item.Value.ToString();
				string valueWithoutQuotations = valueString.Replace("\"", string.Empty);
				requestWWWForm.AddField(key, valueWithoutQuotations);
			}
			
			return requestWWWForm;
		}
		
		
		
		/// <summary>
		/// A Broken request is neither sent nor counted. Otherwise the counter rises before the
		/// send, which the broker's try limits depend on.
		/// </summary>
		public void Send()
		{
			if (_requestState == NWRequestState.Broken)
			{
				if(Debug.isDebugBuild)
				{
					Debug.Log("NW!!! REQUEST BROKEN EXTERNALLY. DESCRIPTION: " + Description());
				}
				return;
			}
			_sendTryCount ++;
			_httpRequest.Send(RequestCallback);
			_requestState = NWRequestState.Sending;
			if(Debug.isDebugBuild)
			{
				Debug.Log("NW!!! SEND REQUEST TO: " + URL);
			}
		}
		#endregion
		
		void RequestCallback (Request request)
		{
			if (_requestState == NWRequestState.Broken)
			{
				if(Debug.isDebugBuild)
				{
					Debug.Log("NW!!! REQUEST BROKEN EXTERNALLY. DESCRIPTION: " + Description());
				}
				return;
			}
			
			// A null response is treated as a timeout: the state stays Sending and only the
			// timeout event is raised.
			if (request.response == null)
			{
				if(Debug.isDebugBuild)
				{
					Debug.Log("NW!!! REQUEST BROKEN BY TIMEOUT. URL: " + URL);
				}
				
				if (OnRecieveResponceFailedByTimeoutEvent != null)
				{
					OnRecieveResponceFailedByTimeoutEvent(this);
				}
				return;
			}
			
			if(Debug.isDebugBuild)
			{
				Debug.Log("NW!!! RECEIVE RESPONSE FROM: " + URL);
				Debug.Log("request.response.Text = " +  request.response.Text);
				Debug.Log("request.response.status = " +  request.response.status);
				Debug.Log("request.response.message = " +  request.response.message);
			}
			
			
			_requestState = NWRequestState.ReceivedResponse;
			
			if(OnRecieveResponceEvent != null)
			{
				OnRecieveResponceEvent(this);
			}
			
		
			// Any status other than 200 counts as a failure.
			if (request.response.status == 200 && OnRecieveResponceSuccessfullyEvent != null)
			{
				OnRecieveResponceSuccessfullyEvent(this);
			}
			else if (OnRecieveResponceFailedEvent != null && request.response.status != 200)
			{
				OnRecieveResponceFailedEvent(this);
			}
			
			if (request.response.status == 200 && OnRecievedSuccessfullyAction != null)
			{
				OnRecievedSuccessfullyAction(this);
			}
		}
	}
}
