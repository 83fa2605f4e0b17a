// Stands in for the HTTP library's request: a real request through System.Net.Http; Send is a coroutine that waits for the answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace HTTP
{
    public class Request
    {
        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        public string method;
        public string uri;
        public byte[] bytes;
        public Dictionary<string, string> headers = new Dictionary<string, string>();
        public float timeout = 30f;
        public Response response = new Response();
        public Exception exception;

        public Request(string method, string uri)
        {
            this.method = method;
            this.uri = uri;
        }

        public IEnumerator Send()
        {
            Task sending = Run();
            while (!sending.IsCompleted)
            {
                yield return null;
            }
        }

        internal async Task Run()
        {
            exception = null;
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method.ToUpperInvariant()), uri);
            if (bytes != null)
            {
                message.Content = new ByteArrayContent(bytes);
            }
            foreach (KeyValuePair<string, string> header in headers)
            {
                if (message.Content != null && header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                }
                else if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            try
            {
                using (CancellationTokenSource limit = new CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
                using (HttpResponseMessage answer = await client.SendAsync(message, limit.Token))
                {
                    response.status = (int)answer.StatusCode;
                    response.message = answer.ReasonPhrase;
                    response.Text = await answer.Content.ReadAsStringAsync(limit.Token);
                }
            }
            catch (Exception e)
            {
                exception = e is OperationCanceledException ? new TimeoutException("no answer from " + uri + " within " + timeout + " s") : e;
            }
        }
    }
}
