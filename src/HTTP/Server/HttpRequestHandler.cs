/*
 * Unity component that sends an incoming request to an overridable per-verb hook. Dispatch presets
 * the response to 200 OK, upper-cases the method and calls the matching virtual handler, so
 * subclasses override only the verbs they serve.
 */
using UnityEngine;
using System.Collections;
using Hashtable = System.Collections.Hashtable;

namespace HTTP.Server {

	public class HttpRequestHandler : MonoBehaviour {

		public string path = "/";

		public virtual void GET(Request request) {
		}

		public virtual void PUT(Request request) {
		}

		public virtual void POST(Request request) {
		}

		public virtual void DELETE(Request request) {
		}

		public void Dispatch(Request request) {
			request.response.status = 200;
			request.response.message = "OK";

			// Upper-casing lets "get" reach GET, while an unmatched verb such as HEAD calls
			// nothing and keeps the preset 200 OK.
			var method = request.method.ToUpper();
			if( method == "GET" )
				GET(request);

			if( method == "PUT" )
				PUT(request);

			if( method == "POST" )
				POST(request);

			if( method == "DELETE" )
				DELETE(request);
		}
	}
}
