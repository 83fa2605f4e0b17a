// Stands in for the Unity engine: WWW, a real asynchronous HTTP request through System.Net.Http (or a local file read).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		private Task task;
		private byte[] data;
		private string errorText;
		private AssetBundle bundle;

		public WWW(string url)
			: this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form)
			: this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData)
			: this(url, postData, new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } })
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Debug.Log("WWW " + (postData == null ? "GET " : "POST ") + url);
			task = Task.Run(() => Fetch(postData, headers));
		}

		private string url;
		public bool isDone { get { return task.IsCompleted; } }
		public override bool keepWaiting
		{
			// Blocks the calling thread for up to ten seconds while the request runs, unlike
			// Unity, which just returns !isDone.
			get { return !task.Wait(TimeSpan.FromSeconds(10)); }
		}

		public byte[] bytes { get { return isDone ? data : null; } }
		public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(data); } }
		public string error { get { return isDone ? errorText : null; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && isDone && errorText == null && data != null)
				{
					try
					{
						bundle = AssetBundle.LoadFromMemory(data);
					}
					catch (System.Text.Json.JsonException)
					{
						Debug.LogError("The AssetBundle '" + url + "' can't be loaded because it was not built with the right version or build target.");
					}
				}
				return bundle;
			}
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which keeps the download and
		/// reuses it for the same version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}

		/// <summary>
		/// Does nothing, unlike Unity, whose Dispose aborts a request still running.
		/// </summary>
		public void Dispose()
		{
		}

		private async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (!url.Contains("://") || url.StartsWith("file://"))
				{
					string path = url.StartsWith("file://") ? url.Substring(7) : url;
					if (File.Exists(path))
					{
						data = File.ReadAllBytes(path);
					}
					else
					{
						errorText = "Couldn't open file " + path;
					}
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
					{
						errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				errorText = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}
	}
}
