/*
 * Carries the packet protocol over a raw IPv4 TCP socket with SocketAsyncEventArgs, to the host
 * and port from ServerManager. A successful connect starts a receive loop: each completed read is
 * cut into frames of the same 10-byte header plus payload and passed as K2Packets to
 * handler.mHandler.ProcessPacket, then the callback pauses and calls Receive again. Receive and
 * Send block their caller up to TIMEOUT_MILLISECONDS on _clientDone. Completion callbacks can run
 * on thread-pool threads, so packet handling and scene calls happen there rather than on Unity's
 * main thread.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;

using System.Threading;
using System.IO.IsolatedStorage;

using UnityEngine;

internal class UniversalSocket : RawSocket
{
	private Socket mSocket;
	/// <summary>
	/// Static, so one instance's Set can release a wait in another instance or in the other
	/// direction.
	/// </summary>
	private static ManualResetEvent _clientDone = new ManualResetEvent(false);
	private byte[] mByteLeftPrev;

	private SocketAsyncEventArgs socketEventReceiveArg;
	private SocketAsyncEventArgs socketEventSendArg;

	public UniversalSocket(K2SocketHandler handler)
	{
		this.handler = handler;
	}

	public override void Close()
	{
		if (mSocket != null)
		{
			mSocket.Close();
		}
	}

	public override void Connect()
	{
		try
		{
			ServerInfo _info = ServerManager.GetInstance().GetServerInfo();
			if (_info == null)
			{
				return;
			}

			Debug.Log("------- Connect to :" + _info.mHost + " : "+ _info.mPort);
			// Parse needs a literal IP address; a host name throws, which the catch below turns
			// into a logged error and mConnected false.
			IPAddress ip_address = IPAddress.Parse(_info.mHost);
			IPEndPoint end_point = new IPEndPoint(ip_address, _info.mPort);
	
			mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
      		Debug.Log("result connection = "+ mSocket);

			SocketAsyncEventArgs socket_event = new SocketAsyncEventArgs();
			socket_event.RemoteEndPoint = end_point;
			// On success marks the handler connected, tells the current scene and starts the
			// receive loop; any other result only clears mConnected.
			EventHandler<SocketAsyncEventArgs> connected = delegate(object s, SocketAsyncEventArgs e)
			{
				string resultConnect = e.SocketError.ToString();
				Debug.Log("-------- Result connect socket :" + resultConnect);

				if (e.SocketError == SocketError.Success)
				{
					Debug.Log("Bat dau receive neeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee");
					handler.mConnected = true;
					if (BemContext.GetInstance().mCurrentScence != null)
					{
						BemContext.GetInstance().mCurrentScence.MarkConnectSuccess();
					}
					Receive();
				}
				else
				{
					handler.mConnected = false;
				}
			};

			socket_event.Completed += connected;
			// A false return means the connect finished synchronously and Completed will not fire,
			// so the handler is queued on the thread pool by hand.
			if (!mSocket.ConnectAsync(socket_event)) { ThreadPool.QueueUserWorkItem(delegate { connected(mSocket, socket_event); }); }
		}
		catch (Exception ex)
		{
			handler.SuperLog(ex.Message);
			handler.mConnected = false;
			Debug.Log("connect exception = " + ex.Message);
		}
	}

	public override void Receive()
	{
		try
		{
			if (mSocket != null)
			{
				if (socketEventReceiveArg == null)
				{
					socketEventReceiveArg = new SocketAsyncEventArgs();
					socketEventReceiveArg.RemoteEndPoint = mSocket.RemoteEndPoint;
					socketEventReceiveArg.SetBuffer(new Byte[12048], 0 , 12048);
					socketEventReceiveArg.Completed += SocketDataReceivedCallback;
				}

				// The wait's result is ignored, so Receive returns after 5 seconds whether or not
				// data came; since the completion callback itself calls Receive, that callback
				// thread also waits here for the next read.
				_clientDone.Reset();
				if (!mSocket.ReceiveAsync(socketEventReceiveArg)) { ThreadPool.QueueUserWorkItem(delegate { SocketDataReceivedCallback(mSocket, socketEventReceiveArg); }); }
				_clientDone.WaitOne(K2SocketHandler.TIMEOUT_MILLISECONDS);
			}
			else
			{
				handler.mConnected = false;
			}

		}
		catch (Exception ex)
		{
			handler.SuperLog(ex.Message);
			handler.mConnected = false;
		}

	}


	/// <summary>
	/// A completed read is prefixed with any partial frame kept from the previous read. After a 50
	/// ms pause the next read is queued from inside this callback. A read of no bytes is the
	/// server closing the connection.
	/// </summary>
	private void SocketDataReceivedCallback(object s, SocketAsyncEventArgs e)
	{
		try
		{
			// A socket error or zero bytes clears mConnected and ends the loop, because Receive is
			// re-called only on the success path.
			if (e.SocketError == SocketError.Success && e.BytesTransferred > 0)
			{
				if (e.BytesTransferred > 0)
				{
					Debug.Log("------ Receive data : " + e.BytesTransferred);
					if (mByteLeftPrev == null || mByteLeftPrev.Length == 0)
					{
						ProcessReceiveData(e.Buffer, e.Offset, 0, e.BytesTransferred);
					}
					else
					{
						// Example: 6 saved bytes plus a 100-byte read make a 106-byte array parsed
						// from index 0; the saved bytes are cleared first because parsing may save
						// a new tail.
						int totalTransfered = e.BytesTransferred + mByteLeftPrev.Length;
						byte[] dataTotal = new byte[totalTransfered];
						System.Buffer.BlockCopy(mByteLeftPrev, 0, dataTotal, 0, mByteLeftPrev.Length);
						System.Buffer.BlockCopy(e.Buffer, e.Offset, dataTotal, mByteLeftPrev.Length, e.BytesTransferred);
						mByteLeftPrev = null;

						ProcessReceiveData(dataTotal, 0, 0, totalTransfered);
					}
				}

				System.Threading.Thread.Sleep(50);
				Receive();
			}
			else
			{
				handler.mConnected = false;
			}

			_clientDone.Set();

		}
		catch (Exception ex)
		{
			handler.SuperLog(ex.Message);
			handler.mConnected = false;
		}
	}

	/// <summary>
	/// Needs a connected mSocket, since the first call reads its RemoteEndPoint; each send blocks
	/// the caller until completion or 5 seconds.
	/// </summary>
	public override void Send(byte[] byteData)
	{
		if (socketEventSendArg == null)
		{
			socketEventSendArg = new SocketAsyncEventArgs();
			socketEventSendArg.RemoteEndPoint = mSocket.RemoteEndPoint;
			socketEventSendArg.UserToken = null;

			socketEventSendArg.Completed += delegate(object s, SocketAsyncEventArgs e)
			{
				Debug.Log("--------- Result send data : " + e.SocketError.ToString());
				_clientDone.Set();
			};
		}

		byte[] data = byteData;
		socketEventSendArg.SetBuffer(data, 0 , data.Length);

		_clientDone.Reset();
		// Synchronous completion skips the Completed event, so the event is set here and the wait
		// returns at once.
		if (!mSocket.SendAsync(socketEventSendArg)) { _clientDone.Set(); }
		_clientDone.WaitOne(K2SocketHandler.TIMEOUT_MILLISECONDS);
	}

	/// <summary>
	/// Same framing as in K2WebSocket, except offset starts at the read's e.Offset while countRead
	/// starts at 0, so offset is a buffer position and countRead a count of consumed bytes.
	/// </summary>
	private void ProcessReceiveData(byte[] buffer, int offset, int countRead, int totalTransfered)
    {
		try
		{

			int HEAD_SIZE = 10;
			int bytesLeft = totalTransfered - countRead;
			// Under 10 bytes cannot hold the 2-byte magic, 4-byte service id and 4-byte size, so
			// they are saved for the next read.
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

			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(serviceIdByte);
				Array.Reverse(dataSizeByte);
			}

			int serviceId = BitConverter.ToInt32(serviceIdByte, 0);
			int dataSize = BitConverter.ToInt32(dataSizeByte, 0);

			Debug.Log("================== RECEIVED PACKAGE:" + serviceId + " =================");
			Debug.Log("[magic = "+ magic+ "; service = "+ serviceId+ "; size = "+ dataSize+"]");

			// A magic mismatch or a size over 1,000,000 drops the rest of this buffer, saving
			// nothing.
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
				// An incomplete payload is saved from its header start (offset minus 10); for
				// example, a 100-byte payload with 60 bytes present saves 70.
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
}
