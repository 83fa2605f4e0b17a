/*
 * Singleton front for server calls. Init creates the NWManager, and each request method posts the
 * current user's id as a Block request, then feeds the response text to the shared data unpacker.
 */
using System;
using System.Collections.Generic;

namespace NetworkLayer
{
	public class NWManagerProxy : MonoSingleton<NWManagerProxy>
	{
		public NWManager _networkManager;

		protected override void Init()
		{
			_networkManager = new NWManager();
		}

		/// <summary>
		/// Builds a new dictionary on each call, so no request shares or keeps another request's
		/// form data.
		/// </summary>
		Dictionary<string, string> UserData()
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			data.Add("userId", UniverseSystemInfo.UID);
			return data;
		}

		public void SendGetChangePlanetListRequest(Action<NWRequest> onSuccess)
		{
			_networkManager.SendRequest(NWAPIConstants.GetChangePlanetListAPI, UserData(), NWRequestType.Block, request =>
			{
				// Unpacking runs before onSuccess, so the caller's callback already sees the
				// unpacked planet data.
				_networkManager._dataUnpacker.UnpackChangePlanetsData(request.Response.Text);
				onSuccess(request);
			});
		}

		public void RecreateGlobalMapFromScratch()
		{
			_networkManager.SendRequest(NWAPIConstants.GetGlobalMapAPI, UserData(), NWRequestType.Block, request =>
				_networkManager._dataUnpacker.UnpackGlobalMapData(request.Response.Text));
		}
	}
}
