/*
 * Tests a PDF viewer in three ways: it launches the viewer executable under mono with method
 * tracing and matches the traced MessageBox, Text and Width calls, it shows MainForm on a file
 * that is not a PDF, and it drives a PdfPanel through IMediaPanel. RunViewer owns the child
 * process and returns the standard output it collected. ViewerOf pulls the embedded
 * ChromePdfViewer.PdfViewer out of a panel, so tests can inspect its document and its label. Every
 * test uses the one-page.pdf next to the test assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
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
        /// <summary>
        /// The path is resolved beside the test assembly, so the PDF and the viewer executable must
        /// be copied to the test output directory. RunViewer also finds PatientMonitorPdfViewer.exe
        /// through this path's directory.
        /// </summary>
        private static readonly string Pdf = Path.Combine(Path.GetDirectoryName(typeof(PdfViewerTests).Assembly.Location), "one-page.pdf");

        private static ChromePdfViewer.PdfViewer ViewerOf(Control panel)
        {
            // Single throws if the panel holds no PdfViewer child or more than one, so a changed
            // control layout fails the test here.
            return panel.Controls.OfType<ChromePdfViewer.PdfViewer>().Single();
        }

        /// <summary>
        /// Starts the viewer program itself; Mono's method trace shows the message box texts, the titles
        /// and the widths it sets. Returns the trace once it holds the given text (or after 30 s).
        /// </summary>
        private static string RunViewer(string arguments, string until)
        {
            string exe = Path.Combine(Path.GetDirectoryName(Pdf), "PatientMonitorPdfViewer.exe");
            // The --trace filter limits mono's output to MessageBox.Show and to Control's Text and
            // Width setters. The exe path is quoted so that a directory with spaces still parses
            // as one argument.
            var info = new ProcessStartInfo("mono", "--trace=M:System.Windows.Forms.MessageBox:Show,M:System.Windows.Forms.Control:set_Text,M:System.Windows.Forms.Control:set_Width \"" + exe + "\" " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            var trace = new StringBuilder();
            using (Process viewer = Process.Start(info))
            {
                // The handler runs on another thread while the loop below reads the builder, so
                // both sides lock on it.
                viewer.OutputDataReceived += (s, e) => { lock (trace) trace.AppendLine(e.Data); };
                // Standard error is redirected and read, but its lines are discarded.
                viewer.ErrorDataReceived += (s, e) => { };
                viewer.BeginOutputReadLine();
                viewer.BeginErrorReadLine();
                // Polls every 100 ms for at most 300 rounds, which is about 30 s. It stops early
                // when the text appears or when the process exits by itself.
                for (int i = 0; i < 300 && !viewer.HasExited; i++)
                {
                    lock (trace)
                        if (trace.ToString().Contains(until))
                            break;
                    System.Threading.Thread.Sleep(100);
                }
                // The viewer stays open after it shows the wanted text, so it is killed.
                // WaitForExit then gives the kill up to 5 s to take effect.
                if (!viewer.HasExited)
                    viewer.Kill();
                viewer.WaitForExit(5000);
            }
            lock (trace)
                return trace.ToString();
        }

        [Fact]
        public void ViewerProgramTakesItsFileAndOptionsFromTheCommandLine()
        {
            // The /w=517 option is expected to reach the form's Width setter, whose trace line
            // ends in 517. The wait ends once the Loaded title is traced.
            string shown = RunViewer("/w=517 \"" + Pdf + "\"", "Loaded]");
            Assert.Contains("MainForm PatientMonitorPdfViewer.exe], 517)", shown);
            Assert.Contains(":one-page.pdf - 1 page(s)]", shown);
            // The regex accepts any string address that mono prints between STRING: and the text.
            Assert.Matches(@"MainForm PatientMonitorPdfViewer\.exe\], \[STRING:0x[0-9a-f]+:Loaded\]", shown);

            // Without arguments the viewer is expected to show its usage text. With a missing
            // file, the message names the full path it was given.
            Assert.Contains(":Usage: PatientMonitorPdfViewer file", RunViewer("", "Usage"));
            Assert.Contains(":Cannot find file " + Pdf + ".missing]", RunViewer("\"" + Pdf + ".missing\"", "Cannot find file"));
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

                    // The title stays at its default, without the file name and the Loaded text,
                    // and the PdfPanel stays hidden.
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
                // HideControls is checked through the single Label inside the embedded PdfViewer.
                Assert.False(ViewerOf(panel).Controls.OfType<Label>().Single().Visible);

                media.HidePanel();
                Assert.False(panel.Visible);
                media.ShowPanel();
                Assert.True(panel.Visible);

                // A failed Navigate both returns false and hides the panel, even right after
                // ShowPanel made it visible.
                Assert.False(media.Navigate(Pdf + ".missing"));
                Assert.False(panel.Visible);
            }
        }
    }
}
