// Stand-in for the game's download server (assetdata/DownLoad.php and the files beside it): a loopback HTTP server for one folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Serves a folder on 127.0.0.1 at a free port. GET /assetdata/DownLoad.php (any query) answers
/// {"files":["Room/Wall_1", ...]}, every file under the folder by its relative path;
/// GET /assetdata/&lt;path&gt; answers that file; anything else is 404.
/// </summary>
public sealed class DownloadServer : IDisposable
{
	public const string LIST_PATH = "/assetdata/DownLoad.php";
	private const string FILE_ROOT = "/assetdata/";

	private readonly TcpListener mListener = new TcpListener(IPAddress.Loopback, 0);
	private readonly string mFolder;

	public int Port { get; }

	private DownloadServer(string iFolder)
	{
		mFolder = Path.GetFullPath(iFolder);
		mListener.Start();
		Port = ((IPEndPoint)mListener.LocalEndpoint).Port;
		new Thread(serve) { IsBackground = true }.Start();
	}

	public static DownloadServer Start(string iFolder)
	{
		return new DownloadServer(iFolder);
	}

	public void Stop()
	{
		mListener.Stop();
	}

	public void Dispose()
	{
		Stop();
	}

	/// <summary>
	/// One request a connection, one connection at a time, until Stop.
	/// </summary>
	private void serve()
	{
		while (true) {
			TcpClient lClient;
			try {
				lClient = mListener.AcceptTcpClient();
			} catch (Exception) {
				return;
			}
			using (lClient) {
				try {
					answer(lClient.GetStream());
				} catch (IOException) {
				}
			}
		}
	}

	private void answer(NetworkStream iStream)
	{
		StreamReader lReader = new StreamReader(iStream, Encoding.ASCII);
		string[] lRequest = (lReader.ReadLine() ?? string.Empty).Split(' ');
		while (!string.IsNullOrEmpty(lReader.ReadLine())) {
		}
		string lPath = lRequest.Length > 1 ? Uri.UnescapeDataString(new Uri(new Uri("http://127.0.0.1"), lRequest[1]).AbsolutePath) : "/";
		byte[] lBody = find(lPath);
		string lHeader = (lBody == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
			+ "\r\nContent-Length: " + (lBody ?? new byte[0]).Length + "\r\nConnection: close\r\n\r\n";
		iStream.Write(Encoding.ASCII.GetBytes(lHeader));
		iStream.Write(lBody ?? new byte[0]);
	}

	/// <summary>
	/// The answer's body, or null for 404.
	/// </summary>
	private byte[] find(string iPath)
	{
		if (iPath == LIST_PATH) {
			string[] lFiles = Directory.GetFiles(mFolder, "*", SearchOption.AllDirectories)
				.Select(iFile => Path.GetRelativePath(mFolder, iFile).Replace('\\', '/'))
				.OrderBy(iFile => iFile, StringComparer.Ordinal).ToArray();
			return JsonSerializer.SerializeToUtf8Bytes(new { files = lFiles });
		}
		if (!iPath.StartsWith(FILE_ROOT)) {
			return null;
		}
		string lFile = Path.GetFullPath(Path.Combine(mFolder, iPath.Substring(FILE_ROOT.Length)));
		return lFile.StartsWith(mFolder) && File.Exists(lFile) ? File.ReadAllBytes(lFile) : null;
	}
}
