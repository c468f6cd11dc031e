/*
 * Copies an unpacked update package to the device's file system over .NET Remoting. sendFiles
 * unzips the archive into a temporary folder, adds up the size of every file there to set the
 * progress maximum, then walks the folder tree and sends each file through the remote
 * TransferFileToFS object as name, size, content and CRC, and finally disconnects. Progress text
 * and values go through the base class setters. The inherited abort flag is checked before each
 * remote call. The result is left in the end message, or for exceptions in a separate message
 * buffer. getVer, getVerQuick and setVer pass version strings to and from the same remote object.
 */
using ManikinUpdateClient.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Text;
using UpdateService;

namespace ManikinUpdateClient
{
    class UpdateFileSystem : UpdateModuleBaseClass
    {
        /// <summary>
        /// Proxy built in the constructor and shared by every transfer and version call of this
        /// instance.
        /// </summary>
        private TransferFileToFS m_TransferFile;
        private const string ModuleName = "FileSystem";        
        private StringBuilder m_ExceptionMessages = new StringBuilder();
        
        public UpdateFileSystem(IPAddress ipAddress)
        {
            // Activator.GetObject only builds the proxy; no connection is made until the first
            // remote call, so a wrong address or port shows up later as an exception there.
            m_TransferFile = (TransferFileToFS)Activator.GetObject(typeof(TransferFileToFS), "tcp://" + ipAddress.ToString() + ":" + ConfigurationManager.AppSettings.Get("RemotingTCPChannelPort") + "/TransferFileToFS");
            // Remote calls through this proxy time out after 90,000 ms.
            // Mono's sink properties are read-only (NotSupportedException); there the channel's default timeout stays
            if (Type.GetType("Mono.Runtime") == null)
                ChannelServices.GetChannelSinkProperties(m_TransferFile)[@"timeout"] = TimeSpan.FromSeconds(90).TotalMilliseconds;
        }

        /// <summary>
        /// Recursive sum of the byte lengths of all files below dirInfo. It becomes the module
        /// progress maximum, which matches the per-file increments made in sendFilesInFolder.
        /// </summary>
        private long scanFilesInFolder(DirectoryInfo dirInfo)
        {
            long totalSize = 0;            
            foreach (DirectoryInfo directoryInfo in dirInfo.GetDirectories())
            {
                totalSize += scanFilesInFolder(directoryInfo);
            }
            foreach (FileInfo fileInfo in dirInfo.GetFiles()) 
            {
                totalSize += fileInfo.Length;                
            }
            return totalSize;
        }
        
        /// <summary>
        /// Walks the tree depth-first, doing subfolders before this folder's own files. It returns
        /// false at the first abort or remote failure, with m_EndMessage already set, and that
        /// false is passed straight up through every recursion level, so nothing more is sent.
        /// </summary>
        private bool sendFilesInFolder(DirectoryInfo dirInfo, string basePath)
        {
            foreach (DirectoryInfo directoryInfo in dirInfo.GetDirectories())
            {
                if (m_Shutdown)
                {
                    m_EndMessage = generateEndMessage(ModuleName, Resources.Aborted);
                    return false;
                }
                if (!sendFilesInFolder(directoryInfo, basePath))
                {                    
                    return false;
                }
            }                

            // Strips the root path, giving "" for the root and "\Sub" for root\Sub. The remote
            // name is then "\name" or "\Sub\name", and the display name from Path.Combine is
            // "name" or "\Sub\name".
            string relativeBasePath = dirInfo.FullName.Substring(basePath.Length);
            foreach (FileInfo fileInfo in dirInfo.GetFiles())
            {
                // Update view
                string fileName = Path.Combine(relativeBasePath, fileInfo.Name);
                
                setProgressText = string.Format(Resources.ProgressCopying0,fileName);
               
                // Prepare file transfer
                byte[] byteArray = new byte[512];
                if (m_Shutdown)
                {
                    m_EndMessage = generateEndMessage(ModuleName, Resources.Aborted);
                    return false;
                }
                // The remote calls for each file go in a fixed order: setFileName, setSize,
                // Transfer, SendCRC. Any step that fails ends the whole walk.
                if (!m_TransferFile.setFileName(relativeBasePath + "\\" + fileInfo.Name))
                {
                    Console.WriteLine("ERROR: " + m_TransferFile.getLastError);
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedInitFileCopy);
                    return false;
                }
                if (!m_TransferFile.setSize((uint)fileInfo.Length))
                {
                    m_EndMessage = generateEndMessage(ModuleName, string.Format(Resources.FailedFileSize0,fileName));
                    return false;
                }

                // Read file                
                FileStream fs = fileInfo.OpenRead();
                int offset = 0;
                int singlefileLength = 0;
                ArrayList temp = new ArrayList();

                // Reads the whole file into memory in 512-byte chunks, collecting it byte by byte,
                // so it can go out in a single Transfer call.
                while (offset < fileInfo.Length)
                {
                    singlefileLength = fs.Read(byteArray, 0, byteArray.Length);
                    for (int i = 0; i < singlefileLength; i++)
                    {          
                      temp.Add(byteArray[i]);
                    }                    
                    offset += singlefileLength;
                }
                fs.Close();

                // Transfer File
                byte[] theList = new byte[temp.Count];
                temp.CopyTo(theList);

                if (m_Shutdown)
                {
                    m_EndMessage = generateEndMessage(ModuleName, Resources.Aborted);
                    return false;
                }
                if (!m_TransferFile.Transfer(theList))
                {
                    m_EndMessage = generateEndMessage(ModuleName, string.Format(Resources.FailedCopyFile0,fileName));
                    return false;
                }
                              
                // Transfer CRC
                CalculateCRC CRC = new CalculateCRC();
                // CRC of exactly the bytes passed to Transfer, sent only after that transfer
                // succeeded.
                ushort checksum = CRC.CalcCRC(theList);

                if (m_Shutdown)
                {
                    m_EndMessage = generateEndMessage(ModuleName, Resources.Aborted);
                    return false;
                }
                if (!m_TransferFile.SendCRC(checksum))
                {
                    m_EndMessage = generateEndMessage(ModuleName, string.Format(Resources.FailedSavingFile0,fileName));
                    return false;
                }
                                
                // Advances module progress by this file's length. After the last file the value
                // equals the total from scanFilesInFolder.
                setModuleProgressValue = getModuleProgressValue + fileInfo.Length;
            }
            return true;
        }
        
        /// <summary>
        /// A null filename counts as success and sets a "no update" message. It returns false on an
        /// unpack failure, a transfer failure or any exception. An exception only adds to
        /// getExceptionMessages: it leaves m_EndMessage unchanged and skips Disconnect.
        /// </summary>
        public bool sendFiles(string filename)
        {
            try
            {
                if (filename == null)
                {
                    m_EndMessage = generateEndMessage(ModuleName, Resources.NoUpdateAvailable);
                    return true;
                }

                // Unzip                
                setProgressText = Resources.ProgressUnpacking;
                string strUnzippedFolder = Unzip.UnzipFile(filename);  
                
                // UnzipFile returns an empty string when an entry would land outside its folder or
                // when an entry's data ends early.
                if (strUnzippedFolder == string.Empty)
                {
                    m_EndMessage = generateEndMessage(ModuleName, Resources.FailedUnpacking);
                    return false;
                }

                // The unzip path ends in a separator, so GetDirectoryName yields the extracted
                // folder itself, not its parent.
                DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(strUnzippedFolder));

                // Scan a file which is used to determine how many bytes are to be transferred
                setProgressText = Resources.ProgressPrepCopy;
                long totalSize = scanFilesInFolder(dirInfo);                
                setModuleProgressMax = totalSize;

                // All informations ready, trasfer files
                bool boolStatus = sendFilesInFolder(dirInfo, dirInfo.FullName);

                // Close the connection and shut down       
                m_TransferFile.Disconnect();

                // On failure m_EndMessage was already set inside sendFilesInFolder, so it is not
                // overwritten here.
                if (boolStatus) {
                    m_EndMessage = generateEndMessage(ModuleName, Resources.Success);
                }
                return boolStatus;
            }
            catch (Exception ex)
            {
                m_ExceptionMessages.Append(ex.Message);
                return false;
            }
        }
        
        public string getVer()
        {
            string tmpFSver = m_TransferFile.Get_FS_VER();
            if (tmpFSver == null) {                
                return null;
            }
            
            int i = tmpFSver.LastIndexOf('.');
            StringBuilder sb = new StringBuilder();
            sb.Append(tmpFSver.Substring(0, i));
            sb.Append(" ");
            sb.Append(string.Format(Resources.BuildVersion0,tmpFSver.Substring(i + 1, tmpFSver.Length - (i+1))));

            try
            {
                m_TransferFile.setVer(sb.ToString());
            }
            catch { }

            return sb.ToString();
        }
             
        public string getVerQuick()
        {
            return m_TransferFile.getVerQuick();
        }

        public void setVer(string version) {
            m_TransferFile.setVer(version);
        }

        /// <summary>
        /// Messages of all caught exceptions, joined with no separator.
        /// </summary>
        public string getExceptionMessages
        {
            get { return m_ExceptionMessages.ToString(); }
        }
    }
}
