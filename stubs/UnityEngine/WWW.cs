// Stand-in for Unity's WWW and WWWForm: real HTTP through System.Net.Http, started at construction.
// Engine.Step waits at the end of a frame for the requests started in it, so later frames see isDone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(60) };
		internal Task task;
		readonly string address;
		byte[] body;
		string failure;
		Dictionary<string, string> headersIn = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			address = url;
			HttpRequestMessage req;
			try { req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url); }
			catch (Exception e) { failure = e.Message; body = new byte[0]; task = Task.CompletedTask; return; }
			if (postData != null) req.Content = new ByteArrayContent(postData);
			if (postData != null && (headers == null || !headers.Keys.Any(k => k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))))
				req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			if (headers != null)
				foreach (var h in headers)
				{
					if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			task = Run(req);
			Engine.pendingWww.Add(this);
		}

		async Task Run(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false))
				{
					byte[] b = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					var hs = new Dictionary<string, string>();
					hs["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
					foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					headersIn = hs;
					body = b;
					if (!resp.IsSuccessStatusCode) failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				body = new byte[0];
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// Jumps straight from 0 to 1 in this stub, where Unity reports the fraction transferred so
		/// far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public string url { get { return address; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body ?? new byte[0] : new byte[0]; } }
		public string text { get { return isDone && body != null ? Encoding.UTF8.GetString(body) : ""; } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? headersIn : new Dictionary<string, string>(); } }
		/// <summary>
		/// Always a new blank 2×2 texture in this stub, whatever was downloaded, unlike Unity,
		/// which decodes the received image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public Texture2D textureNonReadable { get { return texture; } }
		/// <summary>
		/// Leaves tex unchanged in this stub; Unity loads the downloaded image into it.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { }
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip(); }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return new AudioClip(); }
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return new AudioClip(); }
		public void Dispose() { }

		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string EscapeURL(string s, Encoding e) { return EscapeURL(s); }
		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		/// <summary>
		/// Sends the bytes as a Base64 text field in the URL-encoded body, unlike Unity, which
		/// switches the form to multipart with a file part.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
		}
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
