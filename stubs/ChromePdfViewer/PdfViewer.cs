// Stand-in for ChromePdfViewer.PdfViewer (outside code, not served here): a WinForms control that
// shows the pages of a PdfDocument one below the other in a scrolling view, under a small bar
// naming the document and its page count, which HideControls hides.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ChromePdfViewer
{
    public class PdfViewer : UserControl
    {
        private const int PageGap = 8;

        private readonly Label controlBar;
        private readonly Panel scrollArea;
        private readonly PagesSurface surface;
        private PdfDocument document;

        public PdfViewer()
        {
            controlBar = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
            surface = new PagesSurface(this);
            scrollArea = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
            scrollArea.Controls.Add(surface);
            scrollArea.Resize += (s, e) => LayoutPages();
            Controls.Add(scrollArea);
            Controls.Add(controlBar);
        }

        /// <summary>
        /// Name shown for a document in the bar; the file name is used when it is not set.
        /// </summary>
        public string DefaultDocumentName { get; set; }

        /// <summary>
        /// Setting a new document (or null) drops the previous one.
        /// </summary>
        public PdfDocument Document
        {
            get { return document; }
            set
            {
                if (document != null && document != value)
                {
                    document.Dispose();
                }
                document = value;
                controlBar.Text = document == null ? "" :
                    (DefaultDocumentName ?? Path.GetFileName(document.FileName)) + " - " + document.PageCount + " page(s)";
                scrollArea.AutoScrollPosition = new Point(0, 0);
                LayoutPages();
            }
        }

        public void HideControls()
        {
            controlBar.Visible = false;
        }

        private void LayoutPages()
        {
            int width = 0;
            int height = PageGap;
            if (document != null)
            {
                foreach (Bitmap page in document.Pages)
                {
                    width = Math.Max(width, page.Width);
                    height += page.Height + PageGap;
                }
            }
            int visibleWidth = scrollArea.ClientSize.Width;
            if (height > scrollArea.ClientSize.Height && !scrollArea.VerticalScroll.Visible)
            {
                visibleWidth -= SystemInformation.VerticalScrollBarWidth;
            }
            surface.Size = new Size(Math.Max(width + 2 * PageGap, visibleWidth), height);
            surface.Invalidate();
        }

        private sealed class PagesSurface : Control
        {
            private readonly PdfViewer viewer;

            public PagesSurface(PdfViewer viewer)
            {
                this.viewer = viewer;
                DoubleBuffered = true;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if (viewer.document == null)
                {
                    return;
                }
                int top = PageGap;
                foreach (Bitmap page in viewer.document.Pages)
                {
                    var bounds = new Rectangle((Width - page.Width) / 2, top, page.Width, page.Height);
                    if (bounds.IntersectsWith(e.ClipRectangle))
                    {
                        e.Graphics.DrawImage(page, bounds);
                    }
                    top += page.Height + PageGap;
                }
            }
        }
    }
}
