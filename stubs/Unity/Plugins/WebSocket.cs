// Stand-in for BestHTTP's WebSocket: hands on to .NET's ClientWebSocket; its events reach the game on the main thread.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
	public class HTTPResponse
	{
		public int StatusCode { get; internal set; }
		public string Message { get; internal set; }
	}

	/// <summary>The opening handshake; Response is set once the server has answered it.</summary>
	public class HTTPRequest
	{
		public HTTPResponse Response { get; internal set; }
	}
}

namespace BestHTTP.WebSocket
{
	public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
	public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
	public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
	public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
	public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

	public class WebSocket
	{
		readonly Uri uri;
		readonly ClientWebSocket ws = new ClientWebSocket();
		readonly object sendLock = new object();

		public OnWebSocketOpenDelegate OnOpen;
		public OnWebSocketMessageDelegate OnMessage;
		public OnWebSocketBinaryDelegate OnBinary;
		public OnWebSocketClosedDelegate OnClosed;
		public OnWebSocketErrorDelegate OnError;

		public BestHTTP.HTTPRequest InternalRequest { get; } = new BestHTTP.HTTPRequest();
		public bool IsOpen { get { return ws.State == WebSocketState.Open; } }

		public WebSocket(Uri uri, string origin, string protocol)
		{
			this.uri = uri;
			if (!string.IsNullOrEmpty(origin)) ws.Options.SetRequestHeader("Origin", origin);
			if (!string.IsNullOrEmpty(protocol)) ws.Options.AddSubProtocol(protocol);
			ws.Options.CollectHttpResponseDetails = true;
		}

		/// <summary>Connects and then receives on a worker thread until the socket closes.</summary>
		public void Open()
		{
			PluginRunner.Ensure();
			Task.Run(Run);
		}

		async Task Run()
		{
			try
			{
				try { await ws.ConnectAsync(uri, CancellationToken.None); }
				finally
				{
					if (ws.HttpStatusCode != 0)
						InternalRequest.Response = new BestHTTP.HTTPResponse { StatusCode = (int)ws.HttpStatusCode, Message = ws.HttpStatusCode.ToString() };
				}
				PluginRunner.Post(() => { if (OnOpen != null) OnOpen(this); });
				byte[] buffer = new byte[8192];
				MemoryStream message = new MemoryStream();
				while (true)
				{
					WebSocketReceiveResult r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					if (r.MessageType == WebSocketMessageType.Close)
					{
						ushort code = (ushort)(r.CloseStatus ?? WebSocketCloseStatus.Empty);
						string reason = r.CloseStatusDescription ?? "";
						PluginRunner.Post(() => { if (OnClosed != null) OnClosed(this, code, reason); });
						// The reply to the server's close; its task may wait for the server to drop the connection.
						if (ws.State == WebSocketState.CloseReceived)
							_ = ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
						return;
					}
					message.Write(buffer, 0, r.Count);
					if (!r.EndOfMessage) continue;
					byte[] data = message.ToArray();
					message.SetLength(0);
					if (r.MessageType == WebSocketMessageType.Binary)
						PluginRunner.Post(() => { if (OnBinary != null) OnBinary(this, data); });
					else
						PluginRunner.Post(() => { if (OnMessage != null) OnMessage(this, Encoding.UTF8.GetString(data)); });
				}
			}
			catch (Exception e)
			{
				PluginRunner.Post(() => { if (OnError != null) OnError(this, e); });
			}
		}

		/// <summary>Sends one binary message.</summary>
		public void Send(byte[] buffer)
		{
			// The caller waits here until ClientWebSocket has sent the frame, and the lock keeps
			// sends from overlapping because that class allows only one send at a time. BestHTTP
			// queues the frame and returns at once.
			lock (sendLock)
				ws.SendAsync(new ArraySegment<byte>(buffer), WebSocketMessageType.Binary, true, CancellationToken.None).GetAwaiter().GetResult();
		}
	}
}
