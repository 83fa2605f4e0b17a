/*
 * Two example GET handlers: one encodes a one-entry Hashtable as the JSON body and sets its
 * content type, the other returns a plain-text greeting.
 */
using UnityEngine;
using System.Collections;
using HTTP;
using Hashtable = System.Collections.Hashtable;

public class AnotherHelloWorldHandler : HTTP.Server.HttpRequestHandler {
	public override void GET(HTTP.Request request) {
		HTTP.Response response = request.response;
		Hashtable data = new Hashtable();
		data["boo"] = "ya!";
		response.Text = JsonSerializer.Encode(data);
		response.headers.Set("Content-Type", "application/json");
	}
}

public class HelloWorldHandler : HTTP.Server.HttpRequestHandler {
	public override void GET(HTTP.Request request) {
		HTTP.Response response = request.response;

		// Repeats the 200 OK status that Dispatch already sets before calling GET.
		response.status = 200;
		response.message = "OK";
		response.Text = "Hello, World!";

	}
}
