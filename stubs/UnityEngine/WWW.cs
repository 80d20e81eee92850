// Stand-in for the Unity engine's WWW: a real HTTP GET. The setting WWW_HOST_MAP
// ("host=http://127.0.0.1:port,...") sends a host to a server on this machine; other hosts fail.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient _client = new HttpClient();
		private readonly Task _request;
		public string url;
		public string text;
		public string error;
		public byte[] bytes;

		public WWW(string url)
		{
			this.url = url;
			_request = Get(Map(url));
		}

		public bool isDone { get { return _request.IsCompleted; } }

		/// <summary>The body as a PNG texture, or null when it is not one.</summary>
		public Texture2D texture
		{
			get
			{
				if (bytes == null)
					return null;
				Texture2D tex = new Texture2D(2, 2);
				return tex.LoadImage(bytes) ? tex : null;
			}
		}

		private static string Map(string url)
		{
			Uri uri = new Uri(url);
			string map = Environment.GetEnvironmentVariable("WWW_HOST_MAP") ?? "";
			foreach (string entry in map.Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = entry.Split('=', 2);
				if (pair.Length == 2 && pair[0].Trim() == uri.Host)
					return pair[1].Trim().TrimEnd('/') + uri.PathAndQuery;
			}
			return null;
		}

		private async Task Get(string mapped)
		{
			if (mapped == null)
			{
				error = "no server on this machine for " + url;
				return;
			}
			try
			{
				HttpResponseMessage response = await _client.GetAsync(mapped);
				bytes = await response.Content.ReadAsByteArrayAsync();
				text = System.Text.Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public void Dispose()
		{
		}
	}
}
