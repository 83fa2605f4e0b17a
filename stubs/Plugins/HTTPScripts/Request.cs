// Stands in for the HTTP library's request as the network layer sends it: a real request through System.Net.Http whose callback runs on the main thread; no answer (timeout, no connection) leaves response null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace HTTPScripts
{
    public class Request
    {
        private readonly HTTP.Request request;

        public Response response;

        public Request(string method, string uri)
        {
            request = new HTTP.Request(method, uri);
        }

        public Request(string method, string uri, bool useCache) : this(method, uri)
        {
        }

        public Request(string method, string uri, byte[] bytes) : this(method, uri)
        {
            request.bytes = bytes;
        }

        public Request(string method, string uri, byte[] bytes, Dictionary<string, string> headers) : this(method, uri, bytes)
        {
            if (headers != null)
            {
                request.headers = headers;
            }
        }

        public Request(string method, string uri, WWWForm form) : this(method, uri, form.data, form.headers)
        {
        }

        public Request(string method, string uri, Hashtable data) : this(method, uri, Encoding.UTF8.GetBytes(HTTP.JsonSerializer.Encode(data)))
        {
            request.headers["Content-Type"] = "application/json";
        }

        public float timeout
        {
            get { return request.timeout; }
            set { request.timeout = value; }
        }

        public void Send(Action<Request> callback)
        {
            RequestDispatcher.Ensure();
            response = null;
            request.Run().ContinueWith(sent => RequestDispatcher.Enqueue(() =>
            {
                if (request.exception == null)
                {
                    response = new Response { status = request.response.status, message = request.response.message, Text = request.response.Text };
                }
                else
                {
                    Debug.Log("HTTP request to " + request.uri + " failed: " + request.exception.Message);
                }
                callback(this);
            }));
        }
    }
}
