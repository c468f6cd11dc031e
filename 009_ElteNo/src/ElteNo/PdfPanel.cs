/*
 * Hosts a PDF viewer control that fills the panel, and implements the media panel contract over
 * it. Navigate loads a file into the viewer. If the file is missing or loading throws, it hides
 * the panel and returns false. ShowPanel and HidePanel set Visible and call Show or Hide.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ElteNo
{
    public partial class PdfPanel : UserControl, IMediaPanel
    {
        public PdfPanel()
        {
            InitializeComponent();
        }

        public void HideControls()
        {
            pdfViewer1.HideControls();
        }

        #region IMediaPanel Members

        public bool Navigate(string file)
        {
            try
            {
                if (!File.Exists(file))
                {
                    Hide();
                    return false;
                }

                pdfViewer1.Document = null;
                pdfViewer1.Document = new ChromePdfViewer.PdfDocument(file);

                return true;
            }
            catch
            {
                Hide();
                return false;
            }
        }

        public string GetError()
        {
            // Callers get NotSupportedException here; Navigate reports failure only through its
            // false result.
            throw new NotSupportedException();
        }

        public void ShowPanel()
        {
            Visible = true;
            Show();
        }

        public void HidePanel()
        {
            Visible = false;
            Hide();
        }

        #endregion
    }
}
