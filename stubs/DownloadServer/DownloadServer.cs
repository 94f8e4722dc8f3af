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
	private const string LIST_PATH = "/assetdata/DownLoad.php";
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

	public void Dispose()
	{
		mListener.Stop();
	}

	/// <summary>
	/// One request a connection, one connection at a time, until disposed. A connection that breaks
	/// off gets no answer.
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
				} catch (Exception) {
				}
			}
		}
	}

	private void answer(NetworkStream iStream)
	{
		StreamReader lReader = new StreamReader(iStream, Encoding.ASCII);
		string lTarget = lReader.ReadLine().Split(' ')[1];
		while (!string.IsNullOrEmpty(lReader.ReadLine())) {
		}
		byte[] lBody = find(Uri.UnescapeDataString(lTarget.Split('?')[0]));
		string lStatus = lBody == null ? "404 Not Found" : "200 OK";
		lBody = lBody ?? new byte[0];
		iStream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + lStatus + "\r\nContent-Length: " + lBody.Length + "\r\nConnection: close\r\n\r\n"));
		iStream.Write(lBody);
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
