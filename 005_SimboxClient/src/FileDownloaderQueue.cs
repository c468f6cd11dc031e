using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Net;

namespace Simbox.Client
{
    /// <summary>
    /// The FileDownloaderQueue sends multiple FileDownloader requests in sequence and combines the
    /// results of the individual resquests in a single object.
    /// 
    /// To start a new download process instantiate the class with the list of input parameters for
    /// each file download.
    /// 
    /// The object does not block on the Start function, to get the current progress use the
    /// GetProgress function.
    /// 
    /// To get the results of the download process use the GetResults function.
    /// </summary>
    /// <param name="tasks">The list of input paramters for each FileDownload request</param>
    internal sealed class FileDownloaderQueue
    {
        public delegate void FileDownloaded(object sender, FileDownloadEventArg e);
        public event FileDownloaded OnFileDownloaded;

        private FileDownloader fileDownloader;
        private List<DownloadTaskQueue> tasks;
        private int currentTaskIndex;
        private List<DownloadResult> results;
        private readonly object syncRoot = new object();


        public FileDownloaderQueue(List<DownloadTaskQueue> tasks)
        {
            this.tasks = tasks;
            this.currentTaskIndex = 0;
            this.results = new List<DownloadResult>();

            // An empty task list finishes at once, and GetResults returns an empty list.
            if (currentTaskIndex != tasks.Count)
                Start();
        }

        public void Abort()
        {
            FileDownloader observed = null;

            // The index is set to Count first, so a callback that arrives late fails the index
            // check in DownloadCallback and is dropped.
            lock (syncRoot)
            {
                currentTaskIndex = tasks.Count;
                if (fileDownloader != null)
                    observed = fileDownloader;
            }

            if (observed != null)
                observed.Abort();
        }

        public bool GetProgress(out int taskIndex, out string currentTaskName)
        {
            taskIndex = currentTaskIndex;
            // Returns true when all tasks are done or the queue was aborted.
            if (taskIndex == tasks.Count)
            {
                currentTaskName = "";
                return true;
            }
            currentTaskName = tasks[taskIndex].taskName;
            return false;
        }

        public List<DownloadResult> GetResults()
        {
            // Null means not yet finished. After Abort this returns the partial results.
            if (currentTaskIndex == tasks.Count)
                return results;
            else
                return null;
        }

        private void Start()
        {
            DownloadTaskQueue task = tasks[currentTaskIndex];
            // The index is stored in the state so that callbacks from a superseded or aborted
            // downloader can be told apart.
            fileDownloader = new FileDownloader(new StateIndex(currentTaskIndex), task.task, DownloadCallback);
            fileDownloader.Timeout = Config.DownloadTimeoutSeconds*1000;
            // Start runs on a pool thread because it may block while writing the request body.
            ThreadPool.QueueUserWorkItem(ThreadStart, fileDownloader);
        }

        private static void ThreadStart(object fileDownloader)
        {
            ((FileDownloader)fileDownloader).Start();
        }


        /// <summary>
        /// Encapsulates a task to be added to a queue given to DownloadQueueInfo.
        /// </summary>
        public struct DownloadTaskQueue
        {
            /// <summary>
            /// The input task given to FileDownloader
            /// </summary>
            public FileDownloader.DownloadTask task;

            /// <summary>
            /// The display name used to show progress
            /// </summary>
            public string taskName;

            /// <summary>
            /// If not empty string, the filename for the content of the downloaded file
            /// </summary>
            public string fileName;

            public void asXml(System.Xml.XmlWriter w)
            {
                w.WriteStartElement("DownloadTaskQueue");
                task.asXml(w);
                w.WriteElementString("taskName", taskName);
                w.WriteElementString("fileName", fileName);
                w.WriteEndElement();
            }
       }

        /// <summary>
        /// The data resulting from a single download operation
        /// </summary>
        public struct DownloadResult
        {
            /// <summary>
            /// The input task for the download operation
            /// </summary>
            public DownloadTaskQueue task;
            /// <summary>
            /// If the download suceeded, this will contain the downloaded data
            /// </summary>
            public byte[] content;
            /// <summary>
            /// The overall result from the download operation
            /// </summary>
            public FileDownloader.Result result;
            /// <summary>
            /// If an exception occurs, this will point to the exception object
            /// </summary>
            public Exception ex;
            /// <summary>
            /// The content-type for the downloaded data
            /// </summary>
            public string contentType;
            /// <summary>
            /// The http status code for the downloaded data
            /// </summary>
            public HttpStatusCode statusCode;

            public void asXml(System.Xml.XmlWriter w)
            {
                w.WriteStartElement("DownloadResult");
                task.asXml(w);
                w.WriteElementString("content", content == null ? "null" : content.Length.ToString());
                w.WriteElementString("result", result.ToString());
                w.WriteElementString("ex", ex == null ? null : ex.ToString());
                w.WriteElementString("contentType", contentType);
                w.WriteElementString("statusCode", statusCode.ToString());
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Object passed to asynch-request to keep state info
        /// </summary>
        private class StateIndex
        {
            public int index;
            public StateIndex(int index)
            {
                this.index = index;
            }
        }
       private void DownloadCallback(object stateObject, FileDownloader.Result result, Exception ex, byte[] content, string contentType, HttpStatusCode statusCode)
        {
            StateIndex state = stateObject as StateIndex;

            lock (syncRoot)
            if (state != null && state.index == currentTaskIndex)
            {
                DownloadResult downloadResult;
                downloadResult.task = tasks[currentTaskIndex];
                downloadResult.result = result;
                downloadResult.ex = ex;
                downloadResult.content = null;
                downloadResult.contentType = contentType;
                downloadResult.statusCode = statusCode;

                string fileName = downloadResult.task.fileName;
                // Content stays in memory when there is no file name or the status is not 200.
                // Content is never written to disk for a failed result, and a non-200 with a file
                // name still keeps its content.
                if (string.IsNullOrEmpty(fileName) || statusCode != System.Net.HttpStatusCode.OK)
                    downloadResult.content = content;
                else
                    if (result == FileDownloader.Result.Succeeded)
                    {
                        try
                        {
                            // FileMode.Create overwrites any existing file.
                            using (FileStream fs = new FileStream(fileName, FileMode.Create))
                            {
                                fs.Write(content, 0, content.Length);
                            }

                            if (OnFileDownloaded!=null)
                            {
                                OnFileDownloaded(this, new FileDownloadEventArg { Filename = fileName, result = Result.Ok });
                            }
                        }
                        catch (Exception wrle)
                        {
                            downloadResult.ex = new ApplicationException(string.Format("Failed writing to file '{0}'", fileName), wrle);
                            downloadResult.result = FileDownloader.Result.Exception;
                            
                            if (OnFileDownloaded != null)
                            {
                                OnFileDownloaded(this, new FileDownloadEventArg { Filename = fileName, result = Result.DownloadFailed });
                            }
                        }
                    }

                results.Add(downloadResult);
                traceResult(downloadResult);

                // The index moves forward after the result is recorded, so GetResults can only see
                // a complete list.
                currentTaskIndex++;

                if (currentTaskIndex == tasks.Count)
                {
                    fileDownloader = null;
                }
                else
                {
                    Start();
                }
            }
        }

        private void traceResult(DownloadResult result)
        {
            if (Config.TraceWebRequests)
            {
                string timestamp;
                // DateTime.Now converted to UTC is the same as DateTime.UtcNow.
                DateTime datetimeutc = DateTime.Now;
                datetimeutc = datetimeutc.ToUniversalTime();
                // "hh" is a 12-hour clock, so trace names from morning and afternoon can collide.
                // Names collide anyway within one millisecond.
                timestamp = datetimeutc.ToString("yyyyMMdd-hhmmss-fff");
                string tracePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "simbox");
                if (!System.IO.Directory.Exists(tracePath))
                {
                    System.IO.Directory.CreateDirectory(tracePath);
                }

                using (FileStream fs = new FileStream(System.IO.Path.Combine(tracePath, timestamp + "_task.xml"), FileMode.Create))
                using (System.Xml.XmlWriter w = System.Xml.XmlWriter.Create(fs, Simbox.Util.DefaultXmlWriterSettings))
                {
                    result.asXml(w);
                }

                if (result.task.task.sendStream != null)
                {
                    using (FileStream fs = new FileStream(System.IO.Path.Combine(tracePath, timestamp + "_request.xml.cy8"), FileMode.Create))
                    {
                        fs.Write(result.task.task.sendStream.GetBuffer(), 0, (int)result.task.task.sendStream.Length);
                    }
                }

                if (result.content != null && result.content.Length > 0)
                {
                    string ext;
                    if (String.IsNullOrEmpty(result.task.fileName))
                    {
                        ext = "xml.cy8";
                    }
                    else
                    {
                        ext = System.IO.Path.GetExtension(result.task.fileName);
                    }
                    // GetExtension includes the leading dot, which gives a double dot such as
                    // "_resopnse..zip" for named files.
                    using (FileStream fs = new FileStream(System.IO.Path.Combine(tracePath, timestamp + "_resopnse." + ext), FileMode.Create))
                    {
                        fs.Write(result.content, 0, result.content.Length);
                    }
                }
            }
        }
    }
    public class FileDownloadEventArg
    {
        public string Filename;
        public Result result;
        
        public string ToString
        {
            get
            {
                return Filename;
            }
        }
    }
}
