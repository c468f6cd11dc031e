using System;
using System.Net;
using System.Threading;
using System.IO;

namespace Simbox.Client
{
    /// <summary>
    /// The FileDownloader more or less encapsulates the functionality of the HttpWebRequest class.
    /// 
    /// To start a new download instantiate the class with an appropriate Callback function and
    /// call the Start method.
    /// </summary>
    /// <param name="state">Submitted to the callback when the download completes</param>
    /// <param name="task">Contains the download parameters</param>
    /// <param name="callback">Called when the download completes</param>
    internal sealed class FileDownloader
    {
        public int Timeout { get; set; }
        
        public FileDownloader(object state, DownloadTask task, Callback callback)
        {
            this.state = state;
            // The default is 180 s in milliseconds. FileDownloaderQueue overrides it from
            // DownloadTimeoutSeconds.
            this.Timeout = 180000;
            this.task = task;
            this.callback = callback;
        }

        private Callback callback;
        private DownloadTask task;

        private HttpWebRequest request;
        private HttpWebResponse response;
        private Stream responseStream;

        private byte[] readBuffer;
        private MemoryStream contentStream;
        private long contentLength;
        private int contentPos;
        private object state;
        
        /// <summary>
        /// Callback delegate, called once when the download completes, fails, times out or is aborted.
        /// </summary>
        /// <param name="result">If the download succeeded, this will be Result.Succeeded</param>
        /// <param name="e">If an exception makes the download fail, result will be Result.Exception</param>
        /// <param name="content">The content of a succesfull download is put here</param>
        public delegate void Callback(object state, Result result, Exception e,
            byte[] content, string contentType, HttpStatusCode statusCode);

        /// <summary>
        /// Starts the download process
        /// </summary>
        public void Start()
        {
            // One lock on this object serializes Start, Abort, the timeout and the read callbacks,
            // so callback fires at most once and is then set to null.
            lock (this)
            {
                try
                {
                    request = (HttpWebRequest)WebRequest.Create(task.url);
                    if( !String.IsNullOrEmpty(task.httpMethod))
                        request.Method = task.httpMethod;
                    if (!String.IsNullOrEmpty(task.sendContentType))
                        request.ContentType = task.sendContentType;
                    if( task.sendStream != null )
                    {
                        request.ContentLength = task.sendStream.Length;
                        Stream requestStream = request.GetRequestStream();
                        // GetBuffer can be longer than the written data, so only Length bytes are
                        // sent. The request stream is not closed here.
                        requestStream.Write(task.sendStream.GetBuffer(), 0, (int)task.sendStream.Length);
                    }

                    // The wait is registered once. If the response handle signals first,
                    // TimeoutCallback runs with timedOut false and returns. The timeout only
                    // covers getting the response headers, not reading the body.
                    ThreadPool.RegisterWaitForSingleObject(request.BeginGetResponse(new AsyncCallback(ResponseCallback), this).AsyncWaitHandle,
                        new WaitOrTimerCallback(TimeoutCallback),
                        request,
                        Timeout,
                        true);
                }
                catch (Exception ex)
                {
                    SendExceptionCallback(ex, string.Format("Download of file '{0}' failed while connecting", task.url));
                }
            }
        }

        /// <summary>
        /// Cancels the file download.
        /// </summary>
        public void Abort()
        {
            // Note:
            // This function should only be used if the download has not already completed,
            // and the callback function has not been called.

            lock (this)
            {
                if( callback != null )
                {
                    // Status code 0 marks "no HTTP response".
                    callback(state, Result.Aborted, null, null, null, (HttpStatusCode)0);
                    callback = null;
                }

                if (request != null)
                    request.Abort();
            }
        }

        private void TimeoutCallback(object state, bool timedOut)
        {
            lock( this )
            {
                if( !timedOut )
                    return;

                if (callback != null)
                {
                    callback(this.state, Result.Timeout, null, null, null, (HttpStatusCode)0);
                    callback = null;
                }
                if (request != null)
                    request.Abort();
            }
        }

        private void ResponseCallback(IAsyncResult asynchronousResult)
        {
            lock (this)
            {
                try
                {
                    // EndGetResponse throws WebException for 4xx and 5xx responses.
                    // SendExceptionCallback pulls the error body out of that exception.
                    response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
                    responseStream = response.GetResponseStream();
                    // ContentLength is -1 when the server sends no length, which turns off the
                    // LostBytes check.
                    contentLength = response.ContentLength;
                    readBuffer = new byte[8192];
                    contentStream = new MemoryStream();
                    contentPos = 0;

                    responseStream.BeginRead(readBuffer,
                        0,
                        readBuffer.Length,
                        new AsyncCallback(ReadCallback),
                        this);

                }
                catch (Exception ex)
                {
                    SendExceptionCallback(ex, string.Format("Download of file '{0}' failed while getting response", task.url));
                }
            }
        }

        private void ReadCallback(IAsyncResult asyncResult)
        {
            lock (this)
            {
                try
                {
                    int readBytes = responseStream.EndRead(asyncResult);
                    if (readBytes > 0)
                    {
                        contentStream.Write(readBuffer, 0, readBytes);
                        contentPos += readBytes;
                        // Each chunk of up to 8192 bytes is read by chaining a new BeginRead from
                        // the previous completion.
                        responseStream.BeginRead(readBuffer, 0, readBuffer.Length, new AsyncCallback(ReadCallback), this);
                    }
                    else
                    {
                        System.Net.HttpStatusCode stautsCode = response.StatusCode;
                        string contentContentType = response.ContentType;
                        responseStream.Close();
                        response.Close();
                        request = null;
                        // Example: a declared length of 1000 with 800 bytes received gives
                        // LostBytes and no content.
                        if (contentLength >= 0 && contentPos != contentLength)
                            callback(state, Result.LostBytes,
                                new ApplicationException(string.Format("Could only download {0} bytes out of {1}",
                                contentPos, contentLength)),
                                null, null, 0);
                        else
                            callback(state, Result.Succeeded, null, contentStream.ToArray(), contentContentType, stautsCode);

                        callback = null;
                    }
                }
                catch( Exception ex )
                {
                    SendExceptionCallback(ex, string.Format("Download of file '{0}' failed", task.url));
                }
            }
        }

        private void SendExceptionCallback(Exception e, string message)
        {
            // Must be called with the lock held. It does nothing if a result has already been
            // reported.
            if (callback != null)
            {
                byte[] content = null;
                string contentType = null;
                HttpStatusCode statusCode = 0;

                WebException we = e as WebException;
                if (we != null && we.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse webResponse = we.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        statusCode = webResponse.StatusCode;
                        contentType = webResponse.ContentType;
                        try
                        {
                            using (Stream errorStream = webResponse.GetResponseStream())
                            using (MemoryStream errorContent = new MemoryStream())
                            {
                                // If reading the error body throws, the callback is still
                                // invoked, without content.
                                errorStream.CopyTo(errorContent);
                                content = errorContent.ToArray();
                            }
                        }
                        catch (Exception)
                        {
                            content = null;
                        }
                    }
                }

                callback(state, Result.Exception, new ApplicationException(message, e), content, contentType, statusCode);
                callback = null;
            }
        }
        /// <summary>
        /// Encapsulates input parameters for FileDownloader
        /// </summary>
        public struct DownloadTask
        {
            /// <summary>
            /// Web address to download
            /// </summary>
            public string url;
            
            /// <summary>
            /// Optional, HTTP method to use when getting response
            /// </summary>
            public string httpMethod;

            /// <summary>
            /// Optional, stream to send before downloading
            /// </summary>
            public MemoryStream sendStream;

            /// <summary>
            /// Optional, content type header of service request
            /// </summary>
            public string sendContentType;

            public void asXml(System.Xml.XmlWriter w)
            {
                w.WriteStartElement("DownloadTask");
                w.WriteElementString("url", url);
                w.WriteElementString("httpMethod", httpMethod);
                w.WriteElementString("sendStream", sendStream == null ? "null" : sendStream.Length.ToString());
                w.WriteElementString("sendContentType", sendContentType);
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Possible results for download
        /// </summary>
        public enum Result
        {
            /// <summary>
            /// No result found (possibly not downloaded yet?)
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// All data succesfully downloaded
            /// </summary>
            Succeeded,

            /// <summary>
            /// Operation was aborted
            /// </summary>
            Aborted,

            /// <summary>
            /// Got fewer bytes than content size
            /// </summary>
            LostBytes,

            /// <summary>
            /// Operation timed out
            /// </summary>
            Timeout,

            /// <summary>
            /// Exception was thrown
            /// </summary>
            Exception
        }
    }
}
