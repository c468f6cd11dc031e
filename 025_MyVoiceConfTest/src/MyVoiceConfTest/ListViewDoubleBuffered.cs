/*
 * A ListView subclass that turns on double buffering; the DoubleBuffered property is protected, so
 * only a subclass can set it.
 */
using System.Windows.Forms;

namespace MyVoiceConfTest
{
    public class ListViewDoubleBuffered : ListView
    {
        public ListViewDoubleBuffered()
        {
            DoubleBuffered = true; 
        }
    }
}
