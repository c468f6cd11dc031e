/*
 * Event data for popup forms. The closed-args class carries the form. The cancel-args class
 * carries the form, a cursor location and a writable Cancel flag that starts false.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace vbAccelerator.Components.Controls
{
	public class PopupClosedEventArgs : EventArgs
	{

        private Form popup;

        public PopupClosedEventArgs(Form popup)
		{
			this.popup = popup;
		}
        public Form Popup
        {
            get { return popup; }
        }
    }

	public class PopupCancelEventArgs : EventArgs
	{
		private bool cancel;
		private Point location;
        private Form popup;

		public PopupCancelEventArgs(Form popup, Point location)
		{
			this.popup = popup;
			this.location = location;
            cancel = false;
		}
        public Form Popup
        {
            get { return popup; }
        }


		public Point CursorLocation
		{
			get
			{ 
				return location;
			}
		}


		public bool Cancel
		{
			get
			{ 
				return cancel;
			}
			set 
			{
				cancel = value;
			}
		}

	}
}
