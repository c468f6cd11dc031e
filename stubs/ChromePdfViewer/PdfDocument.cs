// Stand-in for ChromePdfViewer.PdfDocument (outside code, not served here): opens a PDF file and
// renders its pages with Docnet.Core (PDFium) into bitmaps that PdfViewer draws.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;

namespace ChromePdfViewer
{
    public class PdfDocument : IDisposable
    {
        private readonly List<Bitmap> pages = new List<Bitmap>();

        /// <summary>
        /// Throws when the file is missing or is not a readable PDF.
        /// </summary>
        public PdfDocument(string fileName)
        {
            FileName = fileName;
            using (var reader = DocLib.Instance.GetDocReader(fileName, new PageDimensions(1.0)))
            {
                for (int i = 0; i < reader.GetPageCount(); i++)
                {
                    using (var page = reader.GetPageReader(i))
                    {
                        pages.Add(ToBitmap(page.GetImage(), page.GetPageWidth(), page.GetPageHeight()));
                    }
                }
            }
        }

        public string FileName { get; private set; }

        public int PageCount
        {
            get { return pages.Count; }
        }

        internal IList<Bitmap> Pages
        {
            get { return pages; }
        }

        /// <summary>
        /// PDFium gives BGRA rows with a transparent background; they are laid on white paper.
        /// </summary>
        private static Bitmap ToBitmap(byte[] bgra, int width, int height)
        {
            using (var raw = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                BitmapData data = raw.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(bgra, y * width * 4, data.Scan0 + y * data.Stride, width * 4);
                }
                raw.UnlockBits(data);

                var page = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.DrawImage(raw, 0, 0, width, height);
                }
                return page;
            }
        }

        public void Dispose()
        {
            foreach (Bitmap page in pages)
            {
                page.Dispose();
            }
            pages.Clear();
        }
    }
}
