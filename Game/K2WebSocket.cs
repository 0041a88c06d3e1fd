/*
 * Carries the packet protocol over a BestHTTP WebSocket using the "binary" subprotocol, with host
 * and port from ServerManager. Each binary message is cut into frames of a 10-byte header (2-byte
 * magic, 4-byte big-endian service id, 4-byte big-endian payload size) plus payload, and each
 * frame goes as a K2Packet to handler.mHandler.ProcessPacket. A trailing incomplete frame is kept
 * in mByteLeftPrev and put in front of the next message. Opening sets handler.mConnected; closing
 * or an error clears it and the socket, after which Send does nothing.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;

using System.IO.IsolatedStorage;

using UnityEngine;
using BestHTTP.WebSocket;

internal class K2WebSocket : RawSocket
{
	WebSocket socket;
	byte[] mByteLeftPrev;

	public K2WebSocket(K2SocketHandler handler)
	{
		ServerInfo _info = ServerManager.GetInstance().GetServerInfo();
		// Without server info the constructor returns early, leaving socket and handler
		// unassigned.
		if (_info == null)
		{
			return;
		}

		Debug.Log("------- Connect to :" + _info.mHost + " : " + _info.mPort);
		this.handler = handler;
		socket = new WebSocket(new Uri("wss://" + _info.mHost + ":" + _info.mPort + "/websocket/"), string.Empty, "binary");
		socket.OnBinary += OnBinaryReceived;
		socket.OnOpen += OnOpen;
		socket.OnMessage += OnMessageReceived;
		socket.OnClosed += OnClosed;
		socket.OnError += OnError;
	}

	public override void Close()
	{
	}

	public override void Connect()
	{
		Debug.Log("Websocket connect");
		socket.Open();
	}

	private void OnOpen(WebSocket ws)
	{
		Debug.Log("-WebSocket Open!\n");
		// Only an open socket marks the handler connected; here the scene gets OnConnectSuccess,
		// whereas UniversalSocket calls MarkConnectSuccess.
		if (socket != null && socket.IsOpen)
		{
			handler.mConnected = true;
			BemContext context = BemContext.GetInstance();
			if (BemContext.GetInstance().mCurrentScence != null)
			{
				BemContext.GetInstance().mCurrentScence.OnConnectSuccess();
			}
		}
		else
		{
			Debug.Log("Socket connect fail, retryingg");
		}
	}

	private void OnMessageReceived(WebSocket ws, string message)
	{
		Debug.Log("-Message received: " + message);
	}

	private void OnClosed(WebSocket ws, System.UInt16 code, string message)
	{
		Debug.Log("-WebSocket closed! Code:   " + code + "Message: " + message);
		socket = null;
		handler.mConnected = false;
	}

	private void OnError(WebSocket ws, Exception ex)
	{
		string errorMsg = string.Empty;
		// The HTTP response may be missing when the failure came before one arrived; its status
		// appears in the log only when ex is null.
		if (ws.InternalRequest.Response != null)
		{
			errorMsg = string.Format("Status Code from Server: {0} and Message: {1}", ws.InternalRequest.Response.StatusCode, ws.InternalRequest.Response.Message);
		}

		Debug.Log("-An error occured: {0}\n" + (ex != null ? ex.Message : "Unknown Error " + errorMsg) );
		socket = null;
		handler.mConnected = false;
	}

	/// <summary>
	/// Each message is parsed after any bytes left over from the previous one; an empty or null message is only logged.
	/// </summary>
	public void OnBinaryReceived(WebSocket ws, byte[] data)
	{
		Debug.Log("binary received");
		if (data != null && data.Length > 0)
		{
			if (mByteLeftPrev != null)
			{
				data = Combine(mByteLeftPrev, data);
				mByteLeftPrev = null;
			}
			Debug.Log("process binary " + data.Length);
			ProcessReceiveData(data, 0, 0, data.Length);
		}
		else
		{
			Debug.Log("NUll data");
		}
	}

	public override void Receive()
	{
	}

	/// <summary>
	/// countRead counts bytes of buffer already consumed out of totalTransfered, while offset is
	/// the read position; the method calls itself once per complete frame.
	/// </summary>
	private void ProcessReceiveData(byte[] buffer, int offset, int countRead, int totalTransfered)
	{
		try
		{
			int HEAD_SIZE = 10;
			int bytesLeft = totalTransfered - countRead;
			// Fewer than 10 bytes cannot hold a header, so they are saved whole; for example, 7
			// bytes left are kept and parsing waits for the next message.
			if (bytesLeft < HEAD_SIZE)
			{
//				magic,2 bytes
//				int service,4 bytes
//				int dataSize,4 bytes

				mByteLeftPrev = new byte[bytesLeft];
				System.Buffer.BlockCopy(buffer, offset, mByteLeftPrev, 0, bytesLeft);
				return;
			}

			byte[] magicByte = new byte[2];
			Buffer.BlockCopy(buffer, offset, magicByte, 0, 2);
			offset += 2;
			string magic = Encoding.UTF8.GetString(magicByte, 0, 2);

			byte[] serviceIdByte = new byte[4];
			Buffer.BlockCopy(buffer, offset, serviceIdByte, 0, 4);
			offset += 4;

			byte[] dataSizeByte = new byte[4];
			Buffer.BlockCopy(buffer, offset, dataSizeByte, 0, 4);
			offset += 4;

			// Header integers are big-endian, so their bytes are reversed on little-endian hosts;
			// bytes 00 00 01 02 read as 258.
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(serviceIdByte);
				Array.Reverse(dataSizeByte);
			}

			int serviceId = BitConverter.ToInt32(serviceIdByte, 0);
			int dataSize = BitConverter.ToInt32(dataSizeByte, 0);

			Debug.Log("================== RECEIVED PACKAGE:" + serviceId + " =================");
			Debug.Log("[magic = "+ magic+ "; service = "+ serviceId+ "; size = "+ dataSize+"]");

			// On a magic mismatch, or on an oversized frame below, the rest of the buffer is
			// dropped and nothing is kept for the next message.
			if (!magic.Equals(K2Socket1.MAGIC))
			{
				Debug.Log("=============================");
				Debug.Log("-------- Magic fail:" + magic);
				return;
			}

			if (dataSize > 1000000)
			{
				return;
			}
				// A payload not yet fully present is saved from its header start, so it is parsed
				// again whole; for example, a 100-byte payload with 60 bytes present saves 70
				// bytes.
				int dataSizeLeftOnBuffer = totalTransfered - (countRead + HEAD_SIZE);
				if (dataSizeLeftOnBuffer < dataSize)
				{
					mByteLeftPrev = new byte[totalTransfered - countRead];
					System.Buffer.BlockCopy(buffer, offset  - HEAD_SIZE, mByteLeftPrev, 0, (totalTransfered - countRead));
					return;
				}

			byte[] packetData = new byte[dataSize];
			System.Buffer.BlockCopy(buffer, offset, packetData, 0, dataSize);
			offset += dataSize;

			K2Packet packet = new K2Packet(serviceId, packetData);
			handler.mHandler.ProcessPacket(packet);

			countRead += (HEAD_SIZE + dataSize);
			if (countRead < totalTransfered)
			{
				ProcessReceiveData(buffer, offset, countRead, totalTransfered);
			}
			else{

			}
		}
		catch (Exception ex)
		{
			Debug.Log(ex);
		}
	}

	public static byte[] Combine(byte[] first, byte[] second)
	{
		byte[] ret = new byte[first.Length + second.Length];
		System.Buffer.BlockCopy(first, 0, ret, 0, first.Length);
		System.Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
		return ret;
	}

	/// <summary>
	/// Data is dropped without notice when the socket is null, and send exceptions are swallowed.
	/// </summary>
	public override void Send(byte[] data)
	{

		Debug.Log("------- Sending :");
		try
		{
			if(socket == null)
			{
				return;
			}

			socket.Send(data);

		}
		catch(Exception)
		{
		}
	}
}
