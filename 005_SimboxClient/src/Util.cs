/*
 * Zip and temp-folder helpers. Every archive is opened or written with the password from
 * Simbox.Util.GetZipPassword. Library and I/O errors are translated into the Return exception
 * types the rest of the client catches: mostly CorruptedData when reading, and AccessDenied when
 * writing or working with folders. Temp folders are created under Config.SimboxTempFolder with
 * unique names and removed recursively.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Serialization;

namespace Simbox.Client
{
    internal sealed class Util
    {
        /// <summary>
        /// An empty folder argument means a new temp folder is created and handed back through the
        /// ref parameter, so the caller learns where the files went. AccessDenied from
        /// CreateTempFolder passes through; any other failure, including a wrong password or a
        /// damaged archive, becomes CorruptedData.
        /// </summary>
        public static void UnzipToTempFolder(string filename, ref string folder)
        {
            try
            {
                if (folder == "")
                {
                    folder = CreateTempFolder();
                }
                string password = Simbox.Util.GetZipPassword();
                FastZip fastZip = new FastZip();
                fastZip.Password = password;
                fastZip.ExtractZip(filename, folder, "");
            }
            catch (Return.AccessDenied)
            {
                throw;
            }
            catch
            {
                throw new Return.CorruptedData();
            }
        }

        /// <summary>
        /// SimPad uses ZipInputStream to read zip-files and FastZip
        /// does not do it so (contrary to Windows version).
        /// </summary>
        public static void UnzipToTempFolderSimPad(string filename, ref string folder)
        {
            // Same contract and exception mapping as UnzipToTempFolder, but extraction goes
            // through ExtractZipFile instead of FastZip.
            try
            {
                if (folder == "")
                {
                    folder = CreateTempFolder();
                }
                string password = Simbox.Util.GetZipPassword();
                Util.ExtractZipFile(filename, password, folder);
            } 
            catch (Return.AccessDenied)
            {
                throw;
            } 
            catch 
            {
                throw new Return.CorruptedData();
            }
        }

        /// <summary>
        /// The password is set only when non-empty, and existing files in outFolder are
        /// overwritten. Errors are logged and rethrown unchanged for the caller to translate, and
        /// the archive is disposed in every case.
        /// </summary>
        private static void ExtractZipFile(string archiveFileName, string password, string outFolder)
        {
            Ionic.Zip.ZipFile zf = null;
            try
            {
                zf = Ionic.Zip.ZipFile.Read(archiveFileName);

                if (!String.IsNullOrEmpty(password))
                {
                    zf.Password = password;
                }
                System.Diagnostics.Debug.WriteLine("Zip file extraction started");
                zf.ExtractAll(outFolder, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                System.Diagnostics.Debug.WriteLine("Zip file extraction finished");
            }
            catch (Exception e)
            {
                Log.WriteLine("Error unzipping: " + e.Message);
                throw;
            }
            finally
            {
                if (zf != null)
                {
                    zf.Dispose();
                }
            }
        }

            
        /// <summary>
        /// FindEntry is called with ignoreCase false, so names must match exactly, including case.
        /// A missing entry throws CorruptedData, which the last catch lets through unchanged; other
        /// exceptions propagate as they are.
        /// </summary>
        public static Stream FindZipEntry(ICSharpCode.SharpZipLib.Zip.ZipFile zip, string name)
        {
            try
            {
                int i = zip.FindEntry(name, false);
                if (i < 0)
                {
                    throw new Return.CorruptedData();
                }
                return zip.GetInputStream(i);
            }
            catch (FileNotFoundException)
            {
                throw new Return.FileNotFound();
            }
            catch (System.Security.SecurityException)
            {
                throw new Return.AccessDenied();
            }
            catch (Return.CorruptedData)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns an open archive with the password already set; the caller owns it and has to
        /// dispose it.
        /// </summary>
        public static ICSharpCode.SharpZipLib.Zip.ZipFile GetZip(string filename)
        {
            try
            {
                ICSharpCode.SharpZipLib.Zip.ZipFile zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(filename);
                zip.Password = Simbox.Util.GetZipPassword();
                return zip;
            }
            catch (FileNotFoundException)
            {
                throw new Return.FileNotFound();
            }
            catch(System.Security.SecurityException)
            {
                throw new Return.AccessDenied();
            }
            catch 
            { 
                throw;
            }
        }

        /// <summary>
        /// IsStreamOwner makes closing the returned zip stream also close the file. Both security
        /// and I/O failures, such as a locked file or a missing folder, become AccessDenied.
        /// </summary>
        public static ICSharpCode.SharpZipLib.Zip.ZipOutputStream CreateZip(string filename)
        {
            try
            {
                Stream fileStream = new FileStream(filename, FileMode.Create, System.IO.FileAccess.Write);
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(fileStream);
                zip.Password = Simbox.Util.GetZipPassword();
                zip.IsStreamOwner = true;
                zip.SetLevel(3);    // 0 - Store only to 9 - Means best compression
                return zip;
            }
            catch (System.Security.SecurityException)
            {
                throw new Return.AccessDenied();
            }
            catch (IOException)
            {
                throw new Return.AccessDenied();
            }
        }
        /// <summary>
        /// Unlike UnzipToTempFolder, the target folder must be given and nothing is created here;
        /// every failure becomes CorruptedData.
        /// </summary>
        public static void UnzipToFolder(string filename, string folder)
        {
            try
            {
                string password = Simbox.Util.GetZipPassword();
                FastZip fastZip = new FastZip();
                fastZip.Password = password;
                fastZip.ExtractZip(filename, folder, "");
            }
            catch
            {
                throw new Return.CorruptedData();
            }
        }
        /// <summary>
        /// Archives the whole folder recursively with no file filter; any error is logged and
        /// reported as AccessDenied.
        /// </summary>
        public static void ZipFromFolder(string filename, string folder)
        {
            try
            {
                string password = Simbox.Util.GetZipPassword();
                FastZip fastZip = new FastZip();
                fastZip.Password = password;
                fastZip.CreateZip(filename, folder, true, "");
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                throw new Return.AccessDenied();
            }
        }

        /// <summary>
        /// Picks a new name of "t" followed by a GUID until no file or folder of that name exists,
        /// then creates it. Any exception, including a missing or unwritable temp root, is logged
        /// and becomes AccessDenied.
        /// </summary>
        public static string CreateTempFolder()
        {
            string tempFolder = Config.SimboxTempFolder();
            string s = "";
            try
            {
                bool created = false;
                while (!created)
                {
                    s = Path.Combine(tempFolder, "t" + Guid.NewGuid().ToString());
                    if (!Directory.Exists(s) && !File.Exists(s))
                    {
                        Directory.CreateDirectory(s);
                        created = true;
                    }
                }
            }
            catch(Exception e)
            {
                Log.WriteException(e);
                throw new Return.AccessDenied();
            }
            return s;
        }
        /// <summary>
        /// Deletes the folder and everything in it; failures are logged and rethrown as
        /// AccessDenied.
        /// </summary>
        public static void RemoveTempFolder(string folder)
        {
            try
            {
                Directory.Delete(folder, true);         // remove folder recursingly
            }
            catch (Exception e)
            {
                Log.WriteException(e);
                throw new Return.AccessDenied();
            }
        }
        /// <summary>
        /// Current UTC time; Whitelist uses it as "now" in all its clock and expiry checks.
        /// </summary>
        public static DateTime GetTimestamp()
        {
            return DateTime.UtcNow;
        }
    }
}
