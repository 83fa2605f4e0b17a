// Stands in for the HTTP library's web socket: a real socket through System.Net.WebSockets; Dispatcher, run as a coroutine, hands received texts and the disconnect to the main thread.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace HTTP
{
    public class WebSocket
    {
        public enum CloseEventCode
        {
            CloseEventCodeNormalClosure = 1000,
            CloseEventCodeNotSpecified = 1005
        }

        public event Action OnDisconnect;
        public event Action<string> OnTextMessageRecv;

        public Exception exception;

        private ClientWebSocket socket;
        private Task connecting = Task.CompletedTask;
        private Task sending = Task.CompletedTask;
        private readonly ConcurrentQueue<string> received = new ConcurrentQueue<string>();
        private volatile bool disconnected;

        public bool connected
        {
            get { return socket != null && socket.State == WebSocketState.Open; }
        }

        public void Connect(string url)
        {
            socket = new ClientWebSocket();
            exception = null;
            disconnected = false;
            connecting = Open(socket, new Uri(url.StartsWith("http") ? "ws" + url.Substring(4) : url));
        }

        private async Task Open(ClientWebSocket ws, Uri uri)
        {
            try
            {
                using (CancellationTokenSource limit = new CancellationTokenSource(TimeSpan.FromSeconds(30)))
                {
                    await ws.ConnectAsync(uri, limit.Token);
                }
            }
            catch (Exception e)
            {
                exception = e;
                disconnected = true;
                return;
            }
            Receive(ws);
        }

        private async void Receive(ClientWebSocket ws)
        {
            byte[] buffer = new byte[8192];
            MemoryStream message = new MemoryStream();
            try
            {
                while (ws.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult part = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (part.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }
                    message.Write(buffer, 0, part.Count);
                    if (part.EndOfMessage)
                    {
                        received.Enqueue(Encoding.UTF8.GetString(message.ToArray()));
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception e)
            {
                if (ws == socket)
                {
                    exception = e;
                }
            }
            if (ws == socket)
            {
                disconnected = true;
            }
        }

        public IEnumerator Wait()
        {
            while (!connecting.IsCompleted)
            {
                yield return null;
            }
        }

        public IEnumerator Dispatcher()
        {
            while (true)
            {
                string text;
                while (received.TryDequeue(out text))
                {
                    if (OnTextMessageRecv != null)
                    {
                        OnTextMessageRecv(text);
                    }
                }
                if (disconnected)
                {
                    disconnected = false;
                    if (OnDisconnect != null)
                    {
                        OnDisconnect();
                    }
                }
                yield return null;
            }
        }

        public void Send(string text)
        {
            ClientWebSocket ws = socket;
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            sending = sending.ContinueWith(previous => ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap();
        }

        public void Close(CloseEventCode code, string reason)
        {
            ClientWebSocket ws = socket;
            if (ws == null || ws.State != WebSocketState.Open)
            {
                return;
            }
            if (code == CloseEventCode.CloseEventCodeNotSpecified)
            {
                ws.CloseOutputAsync(WebSocketCloseStatus.Empty, null, CancellationToken.None);
            }
            else
            {
                ws.CloseOutputAsync((WebSocketCloseStatus)code, reason, CancellationToken.None);
            }
        }
    }
}
