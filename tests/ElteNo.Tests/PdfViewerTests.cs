using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElteNo;
using PatientMonitorPdfViewer;
using Xunit;

namespace ElteNo.Tests
{
    /// <summary>
    /// The viewer window and its PdfPanel, shown under Xvfb, on a one-page PDF shipped with the tests.
    /// </summary>
    public class PdfViewerTests
    {
        private static readonly string Pdf = Path.Combine(Path.GetDirectoryName(typeof(PdfViewerTests).Assembly.Location), "one-page.pdf");

        private static ChromePdfViewer.PdfViewer ViewerOf(Control panel)
        {
            return panel.Controls.OfType<ChromePdfViewer.PdfViewer>().Single();
        }

        [Fact]
        public void MainFormShowsTheFileItIsGiven()
        {
            using (var form = new MainForm { FileLocation = Pdf })
            {
                form.Show();
                Application.DoEvents();

                Assert.Equal("Loaded", form.Text);
                PdfPanel panel = form.Controls.OfType<PdfPanel>().Single();
                Assert.True(panel.Visible);
                Assert.Equal(1, ViewerOf(panel).Document.PageCount);
            }
        }

        [Fact]
        public void MainFormDoesNotSayLoadedWhenTheFileIsNoPdf()
        {
            string notPdf = Path.GetTempFileName();
            File.WriteAllText(notPdf, "not a pdf");
            try
            {
                using (var form = new MainForm { FileLocation = notPdf })
                {
                    form.Show();
                    Application.DoEvents();

                    Assert.Equal("PdfViewer", form.Text);
                    Assert.False(form.Controls.OfType<PdfPanel>().Single().Visible);
                }
            }
            finally
            {
                File.Delete(notPdf);
            }
        }

        [Fact]
        public void PdfPanelNavigatesShowsHidesAndHidesItsControls()
        {
            using (var form = new Form())
            {
                var panel = new PdfPanel();
                form.Controls.Add(panel);
                form.Show();
                IMediaPanel media = panel;

                Assert.True(media.Navigate(Pdf));
                Assert.Equal(Pdf, ViewerOf(panel).Document.FileName);

                panel.HideControls();
                Assert.False(ViewerOf(panel).Controls.OfType<Label>().Single().Visible);

                media.HidePanel();
                Assert.False(panel.Visible);
                media.ShowPanel();
                Assert.True(panel.Visible);

                Assert.False(media.Navigate(Pdf + ".missing"));
                Assert.False(panel.Visible);
            }
        }
    }
}
