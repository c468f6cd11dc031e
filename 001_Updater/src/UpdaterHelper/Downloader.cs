/*
 * Downloads one file over HTTP on a thread-pool thread and keeps its progress in an XML sidecar,
 * so a later Download for the same target and version can continue where it stopped. Download
 * builds the DownloadInfo through GetDownloadInfo and queues Run. Run requests the remaining byte
 * range, appends to the target, saves the sidecar about five times a second and raises
 * ProgressChanged, DownloadComplete or DownloadError from the worker thread. Close sets a shared
 * flag and aborts the request, which silences all later events.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;

namespace Updater
{
    /// <summary>
    /// State of one download, kept beside the target file as "&lt;target&gt;.info" so a broken download can resume
    /// </summary>
    public class DownloadInfo
    {
        public string url;
        public string target;
        public string version;
        /// <summary>
        /// Count of bytes written to the target when the sidecar was last saved; this is the resume
        /// offset.
        /// </summary>
        public long position;
        /// <summary>
        /// Expected total length, 0 when the server gave no length.
        /// </summary>
        public long size;
    }

    /// <summary>
    /// Downloads one file on a worker thread, resuming from the ".info" sidecar when the server allows it
    /// </summary>
    public class Downloader
    {
        public event Action<long, long> ProgressChanged;
        public event Action<string> DownloadError;
        public event AsyncCompletedEventHandler DownloadComplete;

        /// <summary>
        /// Written by Close on the caller's thread and read by the worker, hence volatile.
        /// </summary>
        private volatile bool closed = false;
        private HttpWebRequest request;

        /// <summary>
        /// The stored state for this target and version, or a fresh one
        /// </summary>
        public DownloadInfo GetDownloadInfo(Uri url, string target, Version version)
        {
            DownloadInfo info = LoadPartialInfo(target);
            // Stored state is reused only for the same version and only while the partial target
            // still exists; otherwise the download starts from byte 0. The URL is refreshed either
            // way, so a moved download resumes from the new address.
            if (info.target == null || info.version != version.ToString() || !File.Exists(target))
            {
                info = new DownloadInfo() { url = url.ToString(), target = target, version = version.ToString() };
            }
            info.url = url.ToString();
            return info;
        }

        /// <summary>
        /// Reads "&lt;target&gt;.info"; target is null when there is none
        /// </summary>
        public DownloadInfo LoadPartialInfo(string target)
        {
            try
            {
                if (File.Exists(target + ".info"))
                {
                    using (FileStream fs = new FileStream(target + ".info", FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        return (DownloadInfo)new XmlSerializer(typeof(DownloadInfo)).Deserialize(fs);
                    }
                }
            }
            catch (Exception)
            {
            }
            return new DownloadInfo();
        }

        private void SavePartialInfo(DownloadInfo info)
        {
            using (StreamWriter sw = File.CreateText(info.target + ".info"))
            {
                new XmlSerializer(typeof(DownloadInfo)).Serialize(sw, info);
            }
        }

        public void Download(Uri url, string target, Version version)
        {
            DownloadInfo info = GetDownloadInfo(url, target, version);
            // Reset so that an earlier Close doesn't suppress this download's events.
            closed = false;
            ThreadPool.QueueUserWorkItem((o) => Run(info));
        }

        private void Run(DownloadInfo info)
        {
            try
            {
                // Already complete from an earlier run: completion is reported without contacting
                // the server.
                if (info.size > 0 && info.position >= info.size && new FileInfo(info.target).Length == info.size)
                {
                    Completed(info);
                    return;
                }

                request = (HttpWebRequest)WebRequest.Create(info.url);
                if (info.position > 0)
                    request.AddRange(info.position);

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream input = response.GetResponseStream())
                {
                    // A server that ignores the range answers with the whole file instead of 206,
                    // so writing restarts at 0 and FileMode.Create truncates the old bytes.
                    bool resumed = info.position > 0 && response.StatusCode == HttpStatusCode.PartialContent;
                    if (!resumed)
                        info.position = 0;
                    // E.g. resuming at position 1000 with a ContentLength of 4000 gives size 5000;
                    // an unknown length (-1) leaves 0 until the end.
                    info.size = response.ContentLength < 0 ? 0 : info.position + response.ContentLength;

                    using (FileStream output = new FileStream(info.target, resumed ? FileMode.OpenOrCreate : FileMode.Create, FileAccess.Write))
                    {
                        // Drops bytes written after the last sidecar save, e.g. a 1200-byte file
                        // with position 1000 is cut back to 1000, so file and position agree.
                        output.SetLength(info.position);
                        output.Seek(0, SeekOrigin.End);
                        byte[] buffer = new byte[65536];
                        DateTime lastSave = DateTime.MinValue;
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            if (closed)
                                return;
                            output.Write(buffer, 0, read);
                            info.position += read;
                            // lastSave starts at MinValue, so the first chunk already triggers a
                            // save; flushing before saving keeps the file at least as long as the
                            // saved position.
                            if ((DateTime.Now - lastSave).TotalMilliseconds > 200)
                            {
                                output.Flush();
                                SavePartialInfo(info);
                                lastSave = DateTime.Now;
                                if (ProgressChanged != null)
                                    ProgressChanged(info.position, info.size);
                            }
                        }
                    }
                }
                // With an unknown length, the byte count received becomes the size.
                if (info.size == 0)
                    info.size = info.position;
                SavePartialInfo(info);
                if (ProgressChanged != null)
                    ProgressChanged(info.position, info.size);
                Completed(info);
            }
            catch (Exception ex)
            {
                // Errors after Close, such as the one raised by the abort, are not reported.
                if (!closed && DownloadError != null)
                    DownloadError(ex.Message);
            }
        }

        private void Completed(DownloadInfo info)
        {
            // The sender is the DownloadInfo, so the handler can read its target and size.
            if (!closed && DownloadComplete != null)
                DownloadComplete(info, new AsyncCompletedEventArgs(null, false, null));
        }

        /// <summary>
        /// Stops a running download; what has arrived stays for a later resume
        /// </summary>
        public void Close()
        {
            closed = true;
            try
            {
                if (request != null)
                    request.Abort();
            }
            catch (Exception)
            {
            }
        }
    }
}
