/*
 * Turns a string-to-string dictionary into an NWRequestData that carries the same pairs two ways:
 * as WWWForm fields and as JSON object text, which debug builds also log.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;
using UnityEngine;

namespace NetworkLayer
{
    public class NWDataPacker
    {
        public NWRequestData PackRequestData(Dictionary<string, string> data)
        {
            WWWForm form = new WWWForm();
            JSONObject obj = new JSONObject();
            foreach (KeyValuePair<string, string> item in data)
            {
                string key = item.Key;
                string val = item.Value;
                form.AddField(key, val);
                // Every value becomes a JSON string, so numeric text stays quoted.
                JSONValue jsonValue = new JSONValue(val);
                obj.Add(key, jsonValue);
            }
            string postData = obj.ToString();
            if (Debug.isDebugBuild)
            {
                Debug.Log("PACKED REQUEST SEND DATA: = " + postData);
            }
            NWRequestData result = new NWRequestData(form, postData);
            return result;
        }
    }
}
