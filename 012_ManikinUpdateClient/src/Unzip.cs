using System;
using System.IO;
using ICSharpCode.SharpZipLib;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;



namespace ManikinUpdateClient
{
    /// <summary>
    /// Extracts every entry into a new folder named by a fresh GUID under the temp path. It returns
    /// that folder with a trailing backslash, or an empty string when an entry would land outside
    /// it or an entry's data ends early.
    /// </summary>
    public static class Unzip
    {
        public static string UnzipFile(string ZipFileName)
        {
            if (!File.Exists(ZipFileName))
            {
                throw new FileNotFoundException();
            }
            ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(ZipFileName));
            string TempFolder = System.IO.Path.GetTempPath();
            ZipEntry ent;
            string FileOrDirName;
            Guid g = Guid.NewGuid();
            // One separator is appended so the prefix check and later concatenation see the
            // same form.
            FileOrDirName = Path.Combine(TempFolder, g.ToString()) + Path.DirectorySeparatorChar;
            string baseFullPath = Path.GetFullPath(FileOrDirName);
            while ((ent = zipInputStream.GetNextEntry()) != null)
            {
                string entryFullPath = Path.GetFullPath(FileOrDirName + ent.Name);
                // Entry names containing ".." or a rooted path resolve outside the base folder;
                // the whole extraction is then abandoned.
                if (!entryFullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    zipInputStream.Close();
                    return string.Empty;
                }
                string directorName = Path.GetDirectoryName(entryFullPath);
                string fileName = Path.GetFileName(ent.Name);
                // create directory
                if (!Directory.Exists(directorName))
                {
                    Directory.CreateDirectory(directorName);
                }
                // Directory entries have an empty file name, so only their folder is created.
                if (fileName != string.Empty)
                {
                    FileStream DestStream = File.Create(Path.Combine(directorName, fileName));
                    int Length = 0;
                    int TotalLength = 0;
                    byte[] data = new byte[2048];
                    // Reads until the entry's declared size, or to the entry's end when the size is
                    // unknown; a zero-length read before a declared size means the data is short.
                    while (ent.Size < 0 || TotalLength < ent.Size)
                    {
                        Length = zipInputStream.Read(data, 0, data.Length);
                        if (Length > 0)
                        {
                            DestStream.Write(data, 0, Length);
                            TotalLength += Length;
                        }
                        else
                        {
                            // The data descriptor read at the entry's end sets its size then.
                            if (ent.Size < 0 || TotalLength == ent.Size)
                            {
                                break;
                            }
                            return string.Empty;
                        }
                    }
                    DestStream.Close();
                }
            }
            zipInputStream.Close();
            return FileOrDirName;
        }        
    }
}
