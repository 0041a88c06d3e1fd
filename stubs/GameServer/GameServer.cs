// Part of the game server stand-in: listener, frames both ways, dispatch by service id, timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using bem.proto;
using Action = System.Action;

namespace StandIn
{
	/// <summary>Listens on 127.0.0.1; every handler and timer runs under one lock over the state.</summary>
	public partial class GameServer
	{
		public static bool Verbose;
		public static int PingSeconds = 20;
		/// <summary>Scales every game delay (bot moves, phases); tests may shorten it.</summary>
		public static double TimeScale = 1;
		static readonly BmLibSerializer serializer = new BmLibSerializer();

		readonly object gate = new object();
		readonly TcpListener listener;
		readonly List<Conn> conns = new List<Conn>();
		readonly Dictionary<int, Action<Conn, Req>> handlers = new Dictionary<int, Action<Conn, Req>>();
		internal readonly Random rnd = new Random();
		volatile bool stopped;

		public int Port { get; private set; }

		public static GameServer Start(int port)
		{
			GameServer s = new GameServer(port);
			new Thread(s.AcceptLoop) { IsBackground = true }.Start();
			s.After(PingSeconds * 1000, s.Ping);
			return s;
		}

		GameServer(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			SeedState();
			RegisterAccounts();
			RegisterLobby();
			RegisterSocial();
			RegisterKoin();
			RegisterMini();
			RegisterDice();
			RegisterPoker();
			RegisterTables();
		}

		public void Stop()
		{
			stopped = true;
			listener.Stop();
			lock (gate) {
				foreach (Conn c in conns.ToArray()) c.Close();
			}
		}

		void AcceptLoop()
		{
			while (!stopped) {
				TcpClient tcp;
				try { tcp = listener.AcceptTcpClient(); } catch (Exception) { return; }
				Conn c = new Conn(this, tcp);
				lock (gate) conns.Add(c);
				new Thread(c.ReadLoop) { IsBackground = true }.Start();
			}
		}

		void On(int serviceId, Action<Conn, Req> handler) { handlers[serviceId] = handler; }

		/// <summary>Reads the state under its lock (for tests, beside the handlers' threads).</summary>
		public T Locked<T>(Func<T> read) { lock (gate) return read(); }

		internal void Dispatch(Conn c, int serviceId, byte[] body)
		{
			lock (gate) {
				if (stopped) return;
				Log("<- " + serviceId + " (" + body.Length + " bytes) from " + (c.Acc != null ? c.Acc.Name : "?"));
				Action<Conn, Req> h;
				if (!handlers.TryGetValue(serviceId, out h)) { Log("   no handler for " + serviceId); return; }
				try { h(c, new Req(body)); } catch (Exception e) { Log("   handler " + serviceId + " failed: " + e); }
			}
		}

		internal void Closed(Conn c)
		{
			lock (gate) {
				conns.Remove(c);
				OnDisconnect(c);
			}
		}

		/// <summary>Runs an action later, under the state lock.</summary>
		internal void After(int ms, Action a)
		{
			Task.Delay(Math.Max(1, (int)(ms * TimeScale))).ContinueWith(_ => {
				lock (gate) {
					if (stopped) return;
					try { a(); } catch (Exception e) { Log("timer failed: " + e); }
				}
			});
		}

		void Ping()
		{
			foreach (Conn c in conns) c.Send(BemConstants.SERVICE_PONG);
			After(PingSeconds * 1000, Ping);
		}

		internal static void Log(string s) { if (Verbose) Console.WriteLine(s); }

		internal static byte[] Serialize(object proto)
		{
			if (proto == null) return new byte[0];
			using (MemoryStream ms = new MemoryStream()) {
				lock (serializer) serializer.Serialize(ms, proto);
				return ms.ToArray();
			}
		}

		/// <summary>A CommonVectorValue: numbers go to the int list, strings to the string list, lists are spread.</summary>
		internal static CommonVectorValue V(params object[] items)
		{
			CommonVectorValue v = new CommonVectorValue();
			foreach (object o in items) Add(v, o);
			return v;
		}

		static void Add(CommonVectorValue v, object o)
		{
			if (o is string) v.lstStringValue.Add((string)o);
			else if (o is IEnumerable) foreach (object e in (IEnumerable)o) Add(v, e);
			else if (o is bool) v.lstIntValue.Add((bool)o ? 1 : 0);
			else if (o != null) v.lstIntValue.Add(Convert.ToInt64(o));
		}

		internal static CommonString Str(string s) { return new CommonString { value = s }; }
		internal static CommonInt Int(long n) { return new CommonInt { value = n }; }
	}

	/// <summary>One client connection: reads frames on its own thread, writes whole frames.</summary>
	public class Conn
	{
		readonly GameServer server;
		readonly TcpClient tcp;
		readonly NetworkStream stream;
		readonly object sendLock = new object();
		public Account Acc;
		public int Seed;
		public string SeedUser;

		public Conn(GameServer server, TcpClient tcp)
		{
			this.server = server;
			this.tcp = tcp;
			tcp.NoDelay = true;
			stream = tcp.GetStream();
		}

		public void Send(int serviceId, object proto = null)
		{
			byte[] body = GameServer.Serialize(proto);
			byte[] frame = new byte[10 + body.Length];
			frame[0] = (byte)K2Socket1.MAGIC[0];
			frame[1] = (byte)K2Socket1.MAGIC[1];
			BigEndian(serviceId, frame, 2);
			BigEndian(body.Length, frame, 6);
			body.CopyTo(frame, 10);
			GameServer.Log("-> " + serviceId + " (" + body.Length + " bytes) to " + (Acc != null ? Acc.Name : "?"));
			lock (sendLock) {
				try { stream.Write(frame, 0, frame.Length); } catch (Exception) { }
			}
		}

		public void ReadLoop()
		{
			byte[] head = new byte[10];
			try {
				while (ReadFull(head)) {
					int serviceId = BigEndian(head, 2), length = BigEndian(head, 6);
					if (length < 0 || length > 1000000) break;
					byte[] body = new byte[length];
					if (!ReadFull(body)) break;
					server.Dispatch(this, serviceId, body);
				}
			} catch (Exception) { }
			Close();
			server.Closed(this);
		}

		public void Close() { try { tcp.Close(); } catch (Exception) { } }

		bool ReadFull(byte[] buf)
		{
			for (int got = 0; got < buf.Length; ) {
				int n = stream.Read(buf, got, buf.Length - got);
				if (n <= 0) return false;
				got += n;
			}
			return true;
		}

		static void BigEndian(int v, byte[] b, int at)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static int BigEndian(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}
	}

	/// <summary>A request body; most requests are a CommonVectorValue, read with defaults past the end.</summary>
	public class Req
	{
		public readonly byte[] Body;
		CommonVectorValue v;

		public Req(byte[] body) { Body = body; }

		public T As<T>() where T : class
		{
			using (MemoryStream ms = new MemoryStream(Body)) return (T)new BmLibSerializer().Deserialize(ms, null, typeof(T));
		}

		public CommonVectorValue V { get { return v ?? (v = As<CommonVectorValue>()); } }
		public List<long> Ints { get { return V.lstIntValue; } }
		public List<string> Strs { get { return V.lstStringValue; } }
		public long I(int i, long d = 0) { return i < Ints.Count ? Ints[i] : d; }
		public string S(int i, string d = "") { return i < Strs.Count && Strs[i] != null ? Strs[i] : d; }
	}
}
