/*
 * Upload filter that accepts a file only if its name ends in one of four fixed extensions. Its
 * dispose plumbing ends in release methods that do nothing.
 */
namespace NetRpcLib.Wcf.Server
{
    using System;
    using System.IO;
    using System.Linq;

    using NetFileLib.Wcf.Server;

    public class UploadHandler : IFileUploadHandler, IDisposable
    {
        public UploadHandler()
        {
            ;
        }

        private void ReleaseManagedResources()
        {
            this.ReleaseUnmanagedResources();
        }

        private void ReleaseUnmanagedResources()
        {
        }

        #region Explicit Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseManagedResources();
            }
            else
            {
                this.ReleaseUnmanagedResources();
            }
        }
        /// <summary>
        /// Seals the base Dispose. It runs Dispose(true), whose release chain ends in the empty
        /// unmanaged release.
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code
            // for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region as FilteredUploadedFilesDelegate of type NetFileLib.Wcf.Server.IFileUploadHandler.

        /// <summary>
        /// Decides from the file name alone, without using localPath. Path.GetExtension keeps the
        /// dot and == compares exactly. So "job.scx" passes, while "job.SCX", "job.scx.bak" and a
        /// name without an extension return false.
        /// </summary>
        public override bool filterUploadedFiles(string localPath, string filename)
        {
            string extension = Path.GetExtension(filename);

            // store?
            if ((".scx" == extension)
                    || (".ssx" == extension)
                    || (".ricfg" == extension)
                    || (".useraction" == extension)
                   )
                return true;

            return false;
        }

        #endregion
    }
}
