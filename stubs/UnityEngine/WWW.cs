// Engine stand-in (UnityEngine): downloads from file:// (disk) and http:// (HttpClient, hosts mapped by EngineHost.HostMap).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	/// <summary>
	/// A download a coroutine can yield on. file:// URLs are read from disk at once; http:// ones go through
	/// HttpClient in the background, with the URL's host name replaced by EngineHost.HostMap when listed there.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable {
		private const int POLL_WAIT_MS = 100;
		private static readonly HttpClient sClient = new HttpClient();

		private readonly CancellationTokenSource mCancel = new CancellationTokenSource();
		private readonly Task<byte[]> mTask;
		private bool mFinished;
		private byte[] mBytes;
		private string mError;
		private AssetBundle mAssetBundle;

		public WWW(string iUrl) : this(iUrl, null) {}

		private WWW(string iUrl, int? iVersion) {
			mTask = fetch(iUrl, iVersion);
		}

		/// <summary>Loads an asset bundle, keeping its bytes in the cache folder by URL and version for later runs.</summary>
		public static WWW LoadFromCacheOrDownload(string iUrl, int iVersion) { return new WWW(iUrl, iVersion); }

		public override bool keepWaiting { get { return !isDone; } }

		/// <summary>
		/// Whether the download has ended. A poll while it runs gives the network up to POLL_WAIT_MS of real time, so
		/// that frames (which cost no real time in the stand-in) do not race ahead of a loopback download.
		/// </summary>
		public bool isDone {
			get {
				if(!mFinished && !mTask.IsCompleted) { ((IAsyncResult)mTask).AsyncWaitHandle.WaitOne(POLL_WAIT_MS); }
				if(!mFinished && mTask.IsCompleted) {
					mFinished = true;
					if(mTask.IsFaulted || mTask.IsCanceled) {
						Exception lError = mTask.Exception != null ? mTask.Exception.GetBaseException() : null;
						mError = lError != null ? lError.Message : "cancelled";
					} else {
						mBytes = mTask.Result;
					}
				}
				return mFinished;
			}
		}

		/// <summary>Null when the download went well, else what went wrong.</summary>
		public string error { get { return isDone ? mError : null; } }

		public byte[] bytes { get { return isDone ? mBytes : null; } }

		public string text { get { return bytes != null ? Encoding.UTF8.GetString(mBytes) : null; } }

		/// <summary>The downloaded data read as a stand-in asset bundle (see AssetBundle.cs); null if it is not one.</summary>
		public AssetBundle assetBundle {
			get {
				if(mAssetBundle == null && bytes != null) { mAssetBundle = AssetBundle.read(mBytes); }
				return mAssetBundle;
			}
		}

		/// <summary>Cancels a download still under way.</summary>
		public void Dispose() { mCancel.Cancel(); }

		private async Task<byte[]> fetch(string iUrl, int? iVersion) {
			string lCachePath = iVersion.HasValue ? Caching.pathOf(iUrl, iVersion.Value) : null;
			if(lCachePath != null && File.Exists(lCachePath)) { return File.ReadAllBytes(lCachePath); }
			byte[] lBytes;
			if(iUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
				lBytes = File.ReadAllBytes(Uri.UnescapeDataString(iUrl.Substring("file://".Length)));
			} else {
				using(HttpResponseMessage lResponse = await sClient.GetAsync(mapHost(iUrl), mCancel.Token)) {
					if(!lResponse.IsSuccessStatusCode) {
						throw new IOException((int)lResponse.StatusCode + " " + lResponse.ReasonPhrase);
					}
					lBytes = await lResponse.Content.ReadAsByteArrayAsync(mCancel.Token);
				}
			}
			if(lCachePath != null) {
				if(AssetBundle.read(lBytes) == null) { throw new InvalidDataException("not an asset bundle: " + iUrl); }
				Directory.CreateDirectory(Path.GetDirectoryName(lCachePath));
				File.WriteAllBytes(lCachePath, lBytes);
			}
			return lBytes;
		}

		/// <summary>The URL with its host name replaced by EngineHost.HostMap's "127.0.0.1:port" when it is listed.</summary>
		private static string mapHost(string iUrl) {
			Uri lUri = new Uri(iUrl);
			string lHost;
			if(!EngineHost.HostMap.TryGetValue(lUri.Host, out lHost)) { return iUrl; }
			return lUri.Scheme + "://" + lHost + lUri.PathAndQuery;
		}
	}
}
