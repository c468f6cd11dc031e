/*
 * Pairs a product description with the installer that sits next to a file found in an update
 * image, plus version and permission fields that callers fill in. The constructor only stores the
 * product info. When a file path is given, it also searches that file's folder for a sibling with
 * the same base name and an .exe or .msi extension.
 */
using System;
using System.Linq;
using System.IO;
using UpdateService;

namespace ManikinUpdateClient
{
    public class SOMApplication
    {
        /// <summary>
        /// Product Info from UnifiedTools_CS
        /// </summary>
        public UnifiedTools_CS.PatchProductInfo ProductInfo { get; set; }

        /// <summary>
        /// Version information from SOM
        /// </summary>
        public string VersionOnSOM { get; set; }

        /// <summary>
        /// Whether installation of the product is allowed
        /// </summary>
        public bool AllowedToInstall { get; set; }

        /// <summary>
        /// Extension of the found installer
        /// </summary>
        public string InstallerExtension { get; set; }

        /// <summary>
        /// the name of the installer file
        /// </summary>
        public string InstallerLocation { get; set; }

        /// <summary>
        /// Initializes a new instance of the SOMApplication class.
        /// </summary>
        /// <param name="file">Found file name from the update image</param>
        public SOMApplication(String file, UnifiedTools_CS.PatchProductInfo info)
        {
            ProductInfo = info;

            if (file != null)
            {
                foreach (string installer in Directory.GetFiles(Path.GetDirectoryName(file)))
                {
                    // Base names compare case-sensitively, while the extension is lower-cased
                    // first. The first match in GetFiles order wins, and the given file can match
                    // itself. For setup.cfg, setup.MSI is found with extension ".msi". With no
                    // match, both installer properties stay null.
                    if (Path.GetFileNameWithoutExtension(installer) == Path.GetFileNameWithoutExtension(file))
                    {
                        string ex = Path.GetExtension(installer).ToLower();
                        if (ex == ".exe" || ex == ".msi")
                        {
                            InstallerExtension = ex;
                            InstallerLocation = installer;
                            break;
                        }
                    }
                }
            }
        }
    }
}
