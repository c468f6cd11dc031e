/*
 * Checks that Unzip.UnzipFile extracts a zip whose entry sizes come after the entry data rather
 * than in its header. The test builds such an archive in memory through a stream that reports it
 * cannot seek, writes it to a temporary file, extracts it and compares the extracted bytes with
 * the bytes that went in.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace ManikinUpdateClient.Tests
{
    public class UnzipTests
    {
        /// <summary>
        /// A zip written to a stream that cannot seek keeps its sizes in a data descriptor after each entry.
        /// </summary>
        private class UnseekableStream : MemoryStream
        {
            /// <summary>
            /// Returning false here is the only change to MemoryStream, and it is what makes
            /// ZipOutputStream write the data descriptor.
            /// </summary>
            public override bool CanSeek
            {
                get { return false; }
            }
        }

        [Fact]
        public void UnzipFile_KeepsTheContentOfEntriesWithADataDescriptor()
        {
            string zip = Path.Combine(Path.GetTempPath(), "unzip-" + Guid.NewGuid().ToString("N") + ".zip");
            string folder = null;
            try
            {
                using (UnseekableStream stream = new UnseekableStream())
                {
                    using (ZipOutputStream zipStream = new ZipOutputStream(stream))
                    {
                        // Leaves the MemoryStream open when the zip stream is disposed, so its
                        // bytes can still be copied out in the next step.
                        zipStream.IsStreamOwner = false;
                        zipStream.PutNextEntry(new ZipEntry("fs/image.bin"));
                        byte[] data = Encoding.ASCII.GetBytes("file system image");
                        zipStream.Write(data, 0, data.Length);
                    }
                    // The bytes are copied only after the using block has disposed the zip stream,
                    // because disposing it finishes the entry and writes the central directory.
                    File.WriteAllBytes(zip, stream.ToArray());
                }

                folder = Unzip.UnzipFile(zip);
                // An empty string is what UnzipFile gives back when it fails, so this check runs
                // before any path is built from the result.
                Assert.NotEqual(string.Empty, folder);
                Assert.Equal("file system image", File.ReadAllText(Path.Combine(folder, "fs", "image.bin")));
            }
            finally
            {
                File.Delete(zip);
                // folder stays null if UnzipFile threw, so only a folder that was actually created
                // is removed, together with its contents.
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
