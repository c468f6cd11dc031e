/*
 * Hosts a Flash ActiveX control that fills the panel; initSwf reports whether a movie file could
 * be loaded into it.
 */
using System;
using System.Windows.Forms;

namespace ElteNo
{
    public partial class SwfPanel : UserControl
    {
        public SwfPanel()
        {

            InitializeComponent();
        }
        public bool initSwf(string aPath)
        {
            try
            {
                // A missing file or an exception from LoadMovie yields false.
                if (System.IO.File.Exists(aPath))
                {
                    axSwf.LoadMovie(0, aPath);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
                return true;
            
        }
    }
}
