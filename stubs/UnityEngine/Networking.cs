// Stand-in for UnityEngine.Networking.UnityWebRequest: the maker's servers are replaced by the files under
// Server/ beside the program (copied from stubs/Server/): https://host/a/b.xml reads Server/host/a/b.xml; a missing file is a network error.
using System;
using System.IO;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] bytes_ = Array.Empty<byte>();
		public string text => System.Text.Encoding.UTF8.GetString(bytes_);
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError }

		readonly string url;
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
		public Result result { get; private set; } = Result.InProgress;
		public string error { get; private set; }

		UnityWebRequest(string url) { this.url = url; }
		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

		/// <summary>
		/// The file is read and the operation completed before this returns, whereas Unity finishes
		/// a request on a later frame.
		/// </summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var op = new UnityWebRequestAsyncOperation();
			byte[] data = ServerFiles.Read(url, out string err);
			if (data != null) { downloadHandler.bytes_ = data; result = Result.Success; }
			else { error = err; result = Result.ConnectionError; }
			op.Complete();
			return op;
		}
		public void Dispose() { }
	}

	static class ServerFiles
	{
		internal static byte[] Read(string url, out string error)
		{
			error = null;
			if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.Host))
			{
				error = "Cannot resolve destination host";
				return null;
			}
			string path = Path.Combine(AppContext.BaseDirectory, "Server", uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			if (!File.Exists(path))
			{
				error = "Cannot connect to destination host";
				return null;
			}
			return File.ReadAllBytes(path);
		}
	}
}
