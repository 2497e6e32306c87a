/*
 * Fetches HTTP responses asynchronously and runs them one after another, saving bodies to files
 * when asked. HttpDownloader makes one request: Start sends the body and begins the response,
 * OnResponse and OnRead pull the data in chained async reads, and a thread-pool wait enforces the
 * timeout. Every path goes through syncRoot and clears completionHandler after calling it, so a
 * download reports at most once. DownloadQueue creates one HttpDownloader per queued request and
 * starts the next one from the completion callback of the previous one. Each result is collected
 * in order, written to a file when a path is given, and dumped to temp in test mode.
 */
using Resources.Strings;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using Simbox;
using Simbox.Client;
using System;

namespace Simbox.Client
{
	/// <summary>
	/// Passed to FileDownloaded handlers with the path that was written and whether the write
	/// succeeded.
	/// </summary>
	public class FileDownloadEventArg
	{
		public string ToString
		{
			get
			{
				return this.Filename;
			}
		}

		public string Filename;

		public Result result;
	}
}

namespace Licensing
{
	/// <summary>
	/// Runs one HTTP request and reports its outcome exactly once, through the completion handler,
	/// unless the handler has already been cleared.
	/// </summary>
	internal sealed class HttpDownloader
	{
		public int GetTimeout()
		{
			return this.timeout;
		}

		public void SetTimeout(int value)
		{
			this.timeout = value;
		}

		public HttpDownloader(object state, HttpDownloader.DownloadRequest request, HttpDownloader.CompletionHandler handler)
		{
			this.state = state;
			// Default timeout of 180000 ms. DownloadQueue replaces it with the configured seconds
			// multiplied by 1000.
			this.SetTimeout(180000);
			this.request = request;
			this.completionHandler = handler;
		}

		public void Start()
		{
			lock (this.syncRoot)
			{
				try
				{
					this.webRequest = (HttpWebRequest)WebRequest.Create(this.request.Url);
					if (!string.IsNullOrEmpty(this.request.Method))
					{
						this.webRequest.Method = this.request.Method;
					}
					if (!string.IsNullOrEmpty(this.request.ContentType))
					{
						this.webRequest.ContentType = this.request.ContentType;
					}
					if (this.request.Body != null)
					{
						this.webRequest.ContentLength = this.request.Body.Length;
						// GetBuffer can hold more capacity than data, so only Length bytes are
						// written.
						this.webRequest.GetRequestStream().Write(this.request.Body.GetBuffer(), 0, (int)this.request.Body.Length);
					}
					// The wait callback runs once: on timeout with timedOut true, or when the
					// response handle is signaled, with timedOut false, in which case OnTimeout
					// does nothing.
					ThreadPool.RegisterWaitForSingleObject(this.webRequest.BeginGetResponse(new AsyncCallback(this.OnResponse), this).AsyncWaitHandle, new WaitOrTimerCallback(this.OnTimeout), this.webRequest, this.GetTimeout(), true);
				}
				catch (Exception ex)
				{
					this.HandleError(ex, string.Format(StringTable.GetText94(), this.request.Url));
				}
			}
		}

		/// <summary>
		/// Reports Aborted and clears the handler before aborting. When the abort makes the pending
		/// async call fail, HandleError sees no handler and does not report a second time.
		/// </summary>
		public void Cancel()
		{
			lock (this.syncRoot)
			{
				if (this.completionHandler != null)
				{
					this.completionHandler(this.state, HttpDownloader.Result.Aborted, null, null, null, 0);
					this.completionHandler = null;
				}
				if (this.webRequest != null)
				{
					this.webRequest.Abort();
				}
			}
		}

		private void OnTimeout(object state, bool timedOut)
		{
			lock (this.syncRoot)
			{
				if (timedOut)
				{
					if (this.completionHandler != null)
					{
						this.completionHandler(this.state, HttpDownloader.Result.Timeout, null, null, null, 0);
						this.completionHandler = null;
					}
					if (this.webRequest != null)
					{
						this.webRequest.Abort();
					}
				}
			}
		}

		private void OnResponse(IAsyncResult asyncResult)
		{
			lock (this.syncRoot)
			{
				try
				{
					this.webResponse = (HttpWebResponse)this.webRequest.EndGetResponse(asyncResult);
					this.responseStream = this.webResponse.GetResponseStream();
					long length = this.webResponse.ContentLength;
					// An unknown length (-1) or one larger than int.MaxValue is stored as -1,
					// which turns off the length check at the end of the stream.
					this.contentLength = (length >= 0L && length <= int.MaxValue) ? (int)length : -1;
					this.body = new MemoryStream();
					this.buffer = new byte[81920];
					this.bytesRead = 0;
					this.responseStream.BeginRead(this.buffer, 0, this.buffer.Length, new AsyncCallback(this.OnRead), this);
				}
				catch (Exception ex)
				{
					this.HandleError(ex, string.Format(StringTable.GetText95(), this.request.Url));
				}
			}
		}

		/// <summary>
		/// Each completed read appends to body and starts the next read. A read of 0 bytes marks
		/// the end of the stream, and the result is reported then.
		/// </summary>
		private void OnRead(IAsyncResult asyncResult)
		{
			lock (this.syncRoot)
			{
				try
				{
					int num = this.responseStream.EndRead(asyncResult);
					if (num > 0)
					{
						this.body.Write(this.buffer, 0, num);
						this.bytesRead += num;
						this.responseStream.BeginRead(this.buffer, 0, this.buffer.Length, new AsyncCallback(this.OnRead), this);
					}
					else
					{
						HttpStatusCode statusCode = this.webResponse.StatusCode;
						string contentType = this.webResponse.ContentType;
						this.responseStream.Close();
						this.webResponse.Close();
						this.webRequest = null;
						// A declared length that differs from the bytes received is reported as
						// LostBytes. For example, a declared 1000 with 800 received formats the
						// message with 800 and 1000.
						if (this.contentLength >= 0 && this.bytesRead != this.contentLength)
						{
							// If a timeout or cancel has already cleared the handler, this call
							// throws. The catch then calls HandleError, which finds no handler, so
							// nothing is reported twice.
							this.completionHandler(this.state, HttpDownloader.Result.LostBytes, new ApplicationException(string.Format(StringTable.GetText96(), this.bytesRead, this.contentLength)), null, null, 0);
						}
						else
						{
							this.completionHandler(this.state, HttpDownloader.Result.Succeeded, null, this.body.ToArray(), contentType, statusCode);
						}
						this.completionHandler = null;
					}
				}
				catch (Exception ex)
				{
					this.HandleError(ex, string.Format(StringTable.GetText97(), this.request.Url));
				}
			}
		}

		/// <summary>
		/// For an HTTP error status (ProtocolError), the server's status, content type and body are
		/// passed along with the error, so the caller can read the error body. All other failures
		/// pass null data and status 0.
		/// </summary>
		private void HandleError(Exception exception, string message)
		{
			if (this.completionHandler != null)
			{
				byte[] array = null;
				string text = null;
				HttpStatusCode httpStatusCode = 0;
				WebException ex = exception as WebException;
				if (ex != null && ex.Status == WebExceptionStatus.ProtocolError)
				{
					HttpWebResponse httpWebResponse = ex.Response as HttpWebResponse;
					if (httpWebResponse != null)
					{
						httpStatusCode = httpWebResponse.StatusCode;
						text = httpWebResponse.ContentType;
						using (MemoryStream memoryStream = new MemoryStream())
						{
							httpWebResponse.GetResponseStream().CopyTo(memoryStream);
							array = memoryStream.ToArray();
						}
					}
				}
				this.completionHandler(this.state, HttpDownloader.Result.Exception, new ApplicationException(message, exception), array, text, httpStatusCode);
				this.completionHandler = null;
			}
		}

		private HttpDownloader.CompletionHandler completionHandler;

		private HttpDownloader.DownloadRequest request;

		private HttpWebRequest webRequest;

		private HttpWebResponse webResponse;

		private Stream responseStream;

		private int timeout;

		private byte[] buffer;

		private MemoryStream body;

		private int contentLength;

		private int bytesRead;

		private object syncRoot = new object();

		private object state;

		/// <summary>
		/// Outcome passed to the completion handler; Timeout and Aborted arrive with no data and
		/// status 0.
		/// </summary>
		public enum Result
		{
			Unknown,
			Succeeded,
			Aborted,
			LostBytes,
			Timeout,
			Exception
		}

		public delegate void CompletionHandler(object state, HttpDownloader.Result result, Exception error, byte[] data, string contentType, HttpStatusCode statusCode);

		public struct DownloadRequest
		{
			/// <summary>
			/// Writes the URL, method, body length (or the placeholder when there is no body) and
			/// content type for the test-mode dump.
			/// </summary>
			public void WriteXml(XmlWriter writer)
			{
				writer.WriteStartElement(StringTable.GetText241());
				writer.WriteElementString(StringTable.GetText166(), this.Url);
				writer.WriteElementString(StringTable.GetText242(), this.Method);
				writer.WriteElementString(StringTable.GetText243(), (this.Body == null) ? StringTable.GetText244() : this.Body.Length.ToString());
				writer.WriteElementString(StringTable.GetText245(), this.ContentType);
				writer.WriteEndElement();
			}

			public string Url;

			public string Method;

			public MemoryStream Body;

			public string ContentType;
		}
	}
}

namespace Licensing
{
	/// <summary>
	/// Runs the queued requests strictly one at a time, in list order. currentIndex is the position
	/// in progress and equals requests.Count once the queue is finished or aborted.
	/// </summary>
	internal sealed class DownloadQueue
	{
		public DownloadQueue(List<DownloadQueue.QueuedDownload> requests)
		{
			this.requests = requests;
			this.currentIndex = 0;
			this.results = new List<DownloadQueue.DownloadOutcome>();
			// An empty list starts nothing, and GetResults returns the empty result list straight
			// away.
			if (this.currentIndex != requests.Count)
			{
				this.StartNext();
			}
		}

		public void Abort()
		{
			HttpDownloader downloader = null;
			// currentIndex is moved to the end before Cancel, so the Aborted callback carries an
			// older index and OnDownloadCompleted ignores it.
			this.currentIndex = this.requests.Count;
			if (this.currentDownloader != null)
			{
				downloader = this.currentDownloader;
			}
			if (downloader != null)
			{
				downloader.Cancel();
			}
		}

		/// <summary>
		/// Returns true with the GetText4 key when nothing is left. Otherwise it returns false with
		/// the key of the request in progress; index is set either way.
		/// </summary>
		public bool TryGetNextRequest(out int index, out string key)
		{
			index = this.currentIndex;
			if (this.currentIndex == this.requests.Count)
			{
				key = StringTable.GetText4();
				return true;
			}
			key = this.requests[this.currentIndex].Key;
			return false;
		}

		public List<DownloadQueue.DownloadOutcome> GetResults()
		{
			// Returns null while requests are still running. After Abort, the list holds only the
			// outcomes that finished before it.
			if (this.currentIndex == this.requests.Count)
			{
				return this.results;
			}
			return null;
		}

		/// <summary>
		/// The token records this request's index so that late callbacks from older downloaders can
		/// be recognized. Start is queued on the thread pool because StartNext is called from
		/// inside the previous downloader's locked callback.
		/// </summary>
		private void StartNext()
		{
			DownloadQueue.QueuedDownload queued = this.requests[this.currentIndex];
			this.currentDownloader = new HttpDownloader(new DownloadQueue.ItemToken(this.currentIndex), queued.Request, new HttpDownloader.CompletionHandler(this.OnDownloadCompleted));
			// The configured value is in seconds. For example, 30 becomes a 30000 ms timeout.
			this.currentDownloader.SetTimeout(LicenseManager.TimeoutSeconds() * 1000);
			ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadQueue.RunDownloader), this.currentDownloader);
		}

		private static void RunDownloader(object downloader)
		{
			((HttpDownloader)downloader).Start();
		}

		/// <summary>
		/// Lock-free add: the combined delegate is swapped in only if the field still holds the
		/// value that was read, and the loop retries if another thread changed it first.
		/// </summary>
		public void AddFileDownloaded(DownloadQueue.FileDownloadedHandler handler)
		{
			DownloadQueue.FileDownloadedHandler current = this.fileDownloaded;
			DownloadQueue.FileDownloadedHandler expected;
			do
			{
				expected = current;
				DownloadQueue.FileDownloadedHandler updated = (DownloadQueue.FileDownloadedHandler)Delegate.Combine(expected, handler);
				current = Interlocked.CompareExchange<DownloadQueue.FileDownloadedHandler>(ref this.fileDownloaded, updated, expected);
			}
			while (current != expected);
		}

		public void RemoveFileDownloaded(DownloadQueue.FileDownloadedHandler handler)
		{
			DownloadQueue.FileDownloadedHandler current = this.fileDownloaded;
			DownloadQueue.FileDownloadedHandler expected;
			do
			{
				expected = current;
				DownloadQueue.FileDownloadedHandler updated = (DownloadQueue.FileDownloadedHandler)Delegate.Remove(expected, handler);
				current = Interlocked.CompareExchange<DownloadQueue.FileDownloadedHandler>(ref this.fileDownloaded, updated, expected);
			}
			while (current != expected);
		}

		/// <summary>
		/// Ignores callbacks whose token index is not the current one. The body is kept in Data
		/// only when the request has no FilePath or the status is not 200. For example, a 404 with
		/// a FilePath keeps the error body and writes no file. A successful 200 is written to
		/// FilePath and Data stays null.
		/// </summary>
		private void OnDownloadCompleted(object state, HttpDownloader.Result result, Exception error, byte[] data, string contentType, HttpStatusCode statusCode)
		{
			DownloadQueue.ItemToken token = state as DownloadQueue.ItemToken;
			DownloadQueue.DownloadOutcome outcome = default(DownloadQueue.DownloadOutcome);
			if (token != null && token.Index == this.currentIndex)
			{
				outcome.Request = this.requests[this.currentIndex];
				outcome.Outcome = result;
				outcome.Error = error;
				outcome.Data = null;
				outcome.ContentType = contentType;
				outcome.StatusCode = statusCode;
				string filePath = outcome.Request.FilePath;
				if (string.IsNullOrEmpty(filePath) || statusCode != HttpStatusCode.OK)
				{
					outcome.Data = data;
				}
				else if (result == HttpDownloader.Result.Succeeded)
				{
					try
					{
						using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
						{
							fileStream.Write(data, 0, data.Length);
						}
						if (this.fileDownloaded != null)
						{
							this.fileDownloaded(this, new FileDownloadEventArg
							{
								Filename = filePath,
								result = Simbox.Client.Result.Ok
							});
						}
					}
					catch (Exception ex)
					{
						outcome.Error = new ApplicationException(string.Format(StringTable.GetText98(), filePath), ex);
						outcome.Outcome = HttpDownloader.Result.Exception;
						if (this.fileDownloaded != null)
						{
							this.fileDownloaded(this, new FileDownloadEventArg
							{
								Filename = filePath,
								result = Simbox.Client.Result.DownloadFailed
							});
						}
					}
				}
				this.results.Add(outcome);
				this.WriteDebugDump(outcome);
				// Advancing the index before starting the next request means callbacks from this
				// downloader no longer match.
				this.currentIndex++;
				if (this.currentIndex == this.requests.Count)
				{
					this.currentDownloader = null;
				}
				else
				{
					this.StartNext();
				}
			}
		}

		/// <summary>
		/// Runs only in test mode. It writes the outcome XML, the request body and the response
		/// data into a temp folder, and all three files share one UTC timestamp prefix.
		/// </summary>
		private void WriteDebugDump(DownloadQueue.DownloadOutcome outcome)
		{
			if (LicenseManager.IsTestMode())
			{
				DateTime utcNow = DateTime.Now;
				utcNow = utcNow.ToUniversalTime();
				string timestamp = utcNow.ToString(StringTable.GetText99());
				string dumpFolder = Path.Combine(Path.GetTempPath(), StringTable.GetText100());
				if (!Directory.Exists(dumpFolder))
				{
					Directory.CreateDirectory(dumpFolder);
				}
				using (FileStream fileStream = new FileStream(Path.Combine(dumpFolder, timestamp + StringTable.GetText101()), FileMode.Create))
				{
					using (XmlWriter xmlWriter = XmlWriter.Create(fileStream, Util.DefaultXmlWriterSettings))
					{
						outcome.WriteXml(xmlWriter);
					}
				}
				if (outcome.Request.Request.Body != null)
				{
					using (FileStream fileStream2 = new FileStream(Path.Combine(dumpFolder, timestamp + StringTable.GetText102()), FileMode.Create))
					{
						fileStream2.Write(outcome.Request.Request.Body.GetBuffer(), 0, (int)outcome.Request.Request.Body.Length);
					}
				}
				if (outcome.Data != null && outcome.Data.Length != 0)
				{
					string extension;
					// The response data is saved with the target file's extension, or with a
					// default extension when there is no FilePath.
					if (string.IsNullOrEmpty(outcome.Request.FilePath))
					{
						extension = StringTable.GetText103();
					}
					else
					{
						extension = Path.GetExtension(outcome.Request.FilePath);
					}
					using (FileStream fileStream3 = new FileStream(Path.Combine(new string[]
					{
						dumpFolder,
						timestamp + StringTable.GetText104() + extension
					}), FileMode.Create))
					{
						fileStream3.Write(outcome.Data, 0, outcome.Data.Length);
					}
				}
			}
		}

		private DownloadQueue.FileDownloadedHandler fileDownloaded;

		private HttpDownloader currentDownloader;

		private List<DownloadQueue.QueuedDownload> requests;

		private int currentIndex;

		private List<DownloadQueue.DownloadOutcome> results;

		/// <summary>
		/// One queued request. Key identifies it to TryGetNextRequest, and a non-empty FilePath
		/// asks for a successful 200 body to be written to that path.
		/// </summary>
		public struct QueuedDownload
		{
			public void WriteXml(XmlWriter writer)
			{
				writer.WriteStartElement(StringTable.GetText246());
				this.Request.WriteXml(writer);
				writer.WriteElementString(StringTable.GetText247(), this.Key);
				writer.WriteElementString(StringTable.GetText248(), this.FilePath);
				writer.WriteEndElement();
			}

			public HttpDownloader.DownloadRequest Request;

			public string Key;

			public string FilePath;
		}

		/// <summary>
		/// Result of one queued request, including the request itself; Data is null when the body
		/// went to a file.
		/// </summary>
		public struct DownloadOutcome
		{
			public void WriteXml(XmlWriter writer)
			{
				writer.WriteStartElement(StringTable.GetText249());
				this.Request.WriteXml(writer);
				writer.WriteElementString(StringTable.GetText250(), (this.Data == null) ? StringTable.GetText244() : this.Data.Length.ToString());
				writer.WriteElementString(StringTable.GetText251(), this.Outcome.ToString());
				writer.WriteElementString(StringTable.GetText252(), (this.Error == null) ? null : this.Error.ToString());
				writer.WriteElementString(StringTable.GetText253(), this.ContentType);
				writer.WriteElementString(StringTable.GetText254(), this.StatusCode.ToString());
				writer.WriteEndElement();
			}

			public DownloadQueue.QueuedDownload Request;

			public byte[] Data;

			public HttpDownloader.Result Outcome;

			public Exception Error;

			public string ContentType;

			public HttpStatusCode StatusCode;
		}

		/// <summary>
		/// A class rather than a struct, so OnDownloadCompleted can recover it from the object
		/// state with an as cast.
		/// </summary>
		private class ItemToken
		{
			public ItemToken(int index)
			{
				this.Index = index;
			}

			public int Index;
		}

		public delegate void FileDownloadedHandler(object sender, FileDownloadEventArg e);
	}
}
