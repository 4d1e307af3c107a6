// Stand-in for UnityEngine.Networking.UnityWebRequest over HttpClient. The request is sent and
// its reply (or failure) read when SendWebRequest is called, so runs are repeatable; a coroutine
// that yields the operation still resumes on the next frame, as in Unity.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UploadHandler { internal byte[] bytes; public string contentType; }
	public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { bytes = data; } }
	public class DownloadHandler { internal byte[] bytes; public string text => bytes == null ? null : Encoding.UTF8.GetString(bytes); }
	public class DownloadHandlerBuffer : DownloadHandler { }

	public class UnityWebRequestAsyncOperation : AsyncOperation { public UnityWebRequest webRequest { get; internal set; } }

	public class UnityWebRequest : IDisposable
	{
		public enum Result { Success, ConnectionError, ProtocolError }
		/// <summary>
		/// Every request has a fixed 10-second timeout, after which it ends as ConnectionError;
		/// Unity's UnityWebRequest has no timeout unless its timeout property is set.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();
		public string url, method;
		public UploadHandler uploadHandler;
		public DownloadHandler downloadHandler;
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public Result result { get; private set; }
		public bool isDone { get; private set; }
		public bool isNetworkError => result == Result.ConnectionError;
		public bool isHttpError => result == Result.ProtocolError;

		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public UnityWebRequest(string url, string method, DownloadHandler d, UploadHandler u) : this(url, method) { downloadHandler = d; uploadHandler = u; }
		public void SetRequestHeader(string name, string value) => headers[name] = value;

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var op = new UnityWebRequestAsyncOperation { webRequest = this };
			Task.Run(async () =>
			{
				try
				{
					var msg = new HttpRequestMessage(new HttpMethod(method), url);
					if (uploadHandler?.bytes != null)
					{
						msg.Content = new ByteArrayContent(uploadHandler.bytes);
						string type = headers.TryGetValue("Content-Type", out string ct) ? ct : uploadHandler.contentType ?? "application/octet-stream";
						msg.Content.Headers.TryAddWithoutValidation("Content-Type", type);
					}
					foreach (var h in headers) if (h.Key != "Content-Type") msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
					HttpResponseMessage reply = await client.SendAsync(msg);
					responseCode = (long)reply.StatusCode;
					if (downloadHandler != null) downloadHandler.bytes = await reply.Content.ReadAsByteArrayAsync();
					result = reply.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
					if (!reply.IsSuccessStatusCode) error = $"HTTP/1.1 {responseCode} {reply.ReasonPhrase}";
				}
				catch (Exception ex)
				{
					result = Result.ConnectionError;
					error = ex.InnerException?.Message ?? ex.Message;
				}
				isDone = true;
				op.isDone = true;
			}).GetAwaiter().GetResult();
			return op;
		}
		public void Dispose() { }
	}
}
