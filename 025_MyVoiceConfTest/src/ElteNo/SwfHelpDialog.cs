/*
 * Shows a Flash help movie inside a dialog. The constructor stores the file name, hides the error
 * label and the link, then builds a SwfPanel and tries a fixed series of paths until one loads. If
 * no path loads, the error label shows instead. If building the panel throws, a clickable link is
 * shown instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElteNo
{
    public partial class SwfHelpDialog : Form
    {
        private string mHelpFile = "";
        public SwfHelpDialog(string aHelpSwfName)
        {
            mHelpFile = aHelpSwfName;
            InitializeComponent();
            lblFileError.Visible = false;
            lnkFlash.Visible = false;
            try
            {
                InitializeFlashComponent();                
            }
            catch (Exception)
            {
                lnkFlash.Visible = true;
                // Makes the first nine characters of the link text clickable; the stored address
                // is read back by lnkFlash_LinkClicked.
                lnkFlash.Links.Add(0, 9, "http://www.adobe.com/products/flashplayer/");
            }
        }

        private void InitializeFlashComponent()
        {
            string currentPath = Environment.CurrentDirectory;
            SwfPanel lSwfPanel = new SwfPanel();            
            // The panel's height is the close button's top edge, so it fills the space above the
            // button; the four-side anchor then resizes it with the form.
            lSwfPanel.Size = new System.Drawing.Size(btnClose.Size.Width, btnClose.Location.Y);
            lSwfPanel.Location = new Point(0, 0);
            lSwfPanel.Visible = true;
            lSwfPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Prefixes the UI culture's folder, e.g. culture "de" and file "intro.swf" give
            // "de\intro.swf".
            string fileToLoad = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName + "\\" + mHelpFile;
            // The && chain stops at the first initSwf that returns true, so culture-specific paths
            // win over the bare file name.
            if(!lSwfPanel.initSwf(currentPath + "\\" + fileToLoad)
                && !lSwfPanel.initSwf(fileToLoad)
                && !lSwfPanel.initSwf(currentPath + "\\..\\..\\Documentation\\" + fileToLoad)
                && !lSwfPanel.initSwf(currentPath + "\\..\\Documentation\\" + fileToLoad)
                && !lSwfPanel.initSwf(currentPath + "\\..\\..\\..\\..\\SapsClientBuild\\Documentation\\" + fileToLoad)
                && !lSwfPanel.initSwf(currentPath + "\\" + mHelpFile)
                && !lSwfPanel.initSwf(mHelpFile)
                && !lSwfPanel.initSwf(currentPath + "\\..\\Documentation\\" + mHelpFile)
                && !lSwfPanel.initSwf(currentPath + "\\..\\..\\..\\..\\SapsClientBuild\\Documentation\\" + mHelpFile)

                )
            {
                lSwfPanel.Visible = false;
                lblFileError.Visible = true;
                // Appends only one of the tried paths to the label's existing text.
                lblFileError.Text +=  currentPath + "\\..\\Documentation\\" + mHelpFile;
            }
            else
            {
                this.Controls.Add(lSwfPanel);
            }
            
        }

        public string getHelpFile()
        {
            return mHelpFile;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lnkFlash_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
            this.Close();
        }


    }
}
