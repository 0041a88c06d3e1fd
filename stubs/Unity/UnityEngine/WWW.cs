// Stand-in for UnityEngine.WWW: a download (http(s) or file) that a coroutine can wait for.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;

		public WWW(string url)
		{
			this.url = url;
			task = Fetch(url);
		}

		static async Task<byte[]> Fetch(string url)
		{
			if (url.StartsWith("file://")) return await File.ReadAllBytesAsync(url.Substring(7));
			return await http.GetByteArrayAsync(url);
		}

		public string url { get; }
		public override bool keepWaiting { get { return !task.IsCompleted; } }

		/// <summary>The downloaded bytes (empty while loading or after an error).</summary>
		public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : Array.Empty<byte>(); } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public string error { get { return task.IsFaulted ? task.Exception.GetBaseException().Message : task.IsCanceled ? "timed out" : null; } }
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public void Dispose() { }
	}
}
