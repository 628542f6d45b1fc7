// Stand-in for Unity's WWW (UnityEngine): a real download (http, https, file) on a background task.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly string urlF;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		byte[] data = new byte[0];
		string errorF;
		volatile bool done;

		public WWW(string url)
		{
			urlF = url;
			Task.Run(Fetch);
		}

		async Task Fetch()
		{
			try
			{
				Uri uri = new Uri(urlF);
				if (uri.IsFile)
					data = await File.ReadAllBytesAsync(uri.LocalPath, cancel.Token);
				else
				{
					using (HttpResponseMessage r = await client.GetAsync(uri, cancel.Token))
					{
						if (r.IsSuccessStatusCode) data = await r.Content.ReadAsByteArrayAsync(cancel.Token);
						else errorF = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
			}
			catch (OperationCanceledException) { errorF = "Request aborted"; }
			catch (Exception e) { errorF = e.Message; }
			done = true;
		}

		public override bool keepWaiting { get { return !done; } }
		public string error { get { return done ? errorF : null; } }

		public string text
		{
			get
			{
				if (!done) return "";
				using (StreamReader r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return r.ReadToEnd();
			}
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				if (done) t.LoadImage(data);
				return t;
			}
		}

		public void Dispose() { cancel.Cancel(); }
	}
}
