using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ElteNo
{
	/// <summary>
	/// Gradient progress bar that draws its fill between Minimum and Maximum and can switch to a
	/// separate set of "disabled" colors with a pause label shown.
	/// </summary>
	public class customProgressBar : System.Windows.Forms.UserControl
	{
        int min = 0;
        int max = 100;
        bool enabled;
        int val;
        Color BarColorUpper = Color.Lime;    // The color property for setting  the current progress bar's Color.            
        Color BarColorLower = Color.Green;    // The color property for setting  the current progress bar's Color.            
        Color currentBarColorUpper; 
        Color currentBarColorLower; 
        Color thisBorderColor = Color.Black;
        Color currentBackgroundColor; 
        Color currentBorderColor; 
        OrientationEnum orientation;
        Color BackgroundColor = Color.Black;  // The color property for setting the current progress bar's background color
        Color DisabledBarColorUpper = Color.PaleGreen;
        Color DisabledBarColorLower = Color.FromKnownColor(KnownColor.MediumSeaGreen);
        Color DisabledBackgroundColor = Color.FromArgb(160, 160, 160);
        Color DisabledBorderColor = Color.Gray;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label pauseLabel;

        public enum OrientationEnum {Vertical, Horizontal}
        public OrientationEnum Orientation {get {return orientation;} set {orientation = value;}}
        /// <summary>
        /// Starts enabled, horizontal, with the normal colors copied into the current ones that
        /// OnPaint actually uses.
        /// </summary>
        public customProgressBar()
        {
            InitializeComponent();
            enabled = true;
            currentBarColorUpper = BarColorUpper;
            currentBarColorLower = BarColorLower;
            currentBackgroundColor = BackgroundColor;
            currentBorderColor = thisBorderColor;
            orientation = OrientationEnum.Horizontal;
        }

        protected override void OnPaint(PaintEventArgs e)   //gets called when the control gets painted
        {
            Graphics g = e.Graphics;  //Graphics is what we make our control draw with
            // Re-applied on every paint so the background follows the enabled or disabled color
            // set.
            BackColor = currentBackgroundColor;
            float percent = (float)(val - min) / (float)(max - min);  //get the value from Value property
            Rectangle r = ClientRectangle;
            // The brush spans the whole client area before the rectangle is shrunk, so the
            // gradient stays fixed to the control instead of stretching with the fill.
            LinearGradientBrush b;
            if (orientation == OrientationEnum.Vertical)
            {
                b = new LinearGradientBrush(r, currentBarColorUpper, currentBarColorLower, LinearGradientMode.Vertical);
                // Vertical fill grows up from the bottom edge: height 100 at 30% gives Y = 70 and
                // height 30.
                r.Y += (int)((float)r.Height * (1.0f - percent));
                r.Height = (int)((float)r.Height * percent);
            }
            else
            {
                b = new LinearGradientBrush(r, currentBarColorUpper, currentBarColorLower, LinearGradientMode.Horizontal);
                // The width is truncated to whole pixels, e.g. 199 px at 50% gives 99.
                r.Width = (int)((float)r.Width * percent);
            }
            g.FillRectangle(b, r);			//paints the rectangle
            // Drawn after the fill so the border stays on top of it.
            ControlPaint.DrawBorder(g, ClientRectangle, currentBorderColor, ButtonBorderStyle.Solid);
            b.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Gets the current color of the upper part of the progress bar
        /// </summary>
        public Color progressBarUpperColor
        {
            get { return currentBarColorUpper; }
            set 
            { 
                currentBarColorUpper = value; 
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the current color of the lower part of the progress bar
        /// </summary>
        public Color progressBarLowerColor
        {
            get { return currentBarColorLower; }
            set
            {
                currentBarColorLower = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the color values the control should have while the enable property is false
        /// </summary>
        /// <param name="DisabledBarColorUpper">The color used for the upper part of the disabled progress bar</param>
        /// <param name="DisabledBarColorLower">The color used for the lower part of the disabled progress bar</param>
        /// <param name="DisabledBackgroundColor">The color used for the background of the disabled progress bar</param>
        /// <param name="DisabledBorderColor">The color used for the border of the disabled progress bar</param>
        public void setDisabledColors(Color DisabledBarColorUpper ,
                                      Color DisabledBarColorLower ,
                                      Color DisabledBackgroundColor, 
                                      Color DisabledBorderColor)
        {
            // These are only stored; Enable copies them into the current colors on its next change
            // to false, so a bar that is already disabled keeps its old colors.
            this.DisabledBackgroundColor = DisabledBackgroundColor;
            this.DisabledBarColorLower = DisabledBarColorLower;
            this.DisabledBarColorUpper = DisabledBarColorUpper;
            this.DisabledBorderColor = DisabledBorderColor;            
        }

        /// <summary>
        /// Get or set the value of the enabled flag
        /// </summary>
        /// <value>Returns the enabled-status of the progressbar if get. Setting this value makes the control appear enabled/disabled</value>
        /// <remarks>Makes the progress bar appear disabled</remarks>
        [Browsable(false)]
        public bool Enable
        {
            get
            {
                return enabled;
            }
            set
            {
                // Returning on no change skips the color swap and the repaint.
                if (value == enabled) return;
                else
                {
                    enabled = value;
                }

                if (enabled)
                {
                    currentBarColorUpper = BarColorUpper;
                    currentBarColorLower = BarColorLower;
                    currentBackgroundColor = BackgroundColor;
                    currentBorderColor = thisBorderColor;
                }
                else
                {
                    currentBarColorUpper = DisabledBarColorUpper;
                    currentBarColorLower = DisabledBarColorLower;
                    currentBackgroundColor = DisabledBackgroundColor;
                    currentBorderColor = DisabledBorderColor;
                }
                // The pause label is shown exactly while the bar is disabled.
                pauseLabel.Visible = !enabled;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the minimum value that the progress bar can hold
        /// </summary>
        /// <value>Returns the lower limit of the progress bar. Sets the lower limit to the value given if used.</value>
        [Browsable(false)]
        public int Minimum
        {
            get { return min; }
            // Clamps to 0 or above; a value above Maximum raises Maximum too, e.g. max 100 and
            // Minimum = 150 gives min = max = 150 and Value raised to 150.
            set
            {
                //If new value is smaller the zero - then min is 0
                if (value < 0)
                    min = 0;
                else
                    min = value;

                //If new value is bigger than max - then new value is also max
                if (value > max)
                {
                    min = value;
                    max = value;
                }

                //Make sure Value still fits
                if (val < min)
                    val = min;

                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the maximum value that the progress bar can hold
        /// </summary>
        /// <value>Returns the upper limit of the progress bar. Sets the upper limit to the value given if used.</value>
        [Browsable(false)]
        public int Maximum
        {
            get { return max; }
            // Unlike Minimum, a negative value is accepted here; below Minimum it drags Minimum
            // down, e.g. min 10 and Maximum = 5 gives min = max = 5.
            set
            {
                if (value < min)
                    min = value;             //New max cannot be smaller new min, so new min will also be new max

                max = value;

                if (val > max)
                    val = max;

                Invalidate();
            }
        }

        [Browsable(false)]
        public int Value
        {
            get { return val; }
            // Out-of-range input is clamped, not rejected.
            set
            {
                if (val == value)
                    return;                 //Progressbar is already the right size

                int oldValue = val;         //Save the old wvalue so we can determine size of invalidated rectangle later

                //Make sure new value is in range
                if (value < min)
                    val = min;
                else if (value > max)
                    val = max;
                else
                    val = value;

                Rectangle newValueRectangle = ClientRectangle;    //Make new dirty valid
                Rectangle oldValueRectangle = ClientRectangle;    //Make the old dirty valid
                Rectangle dirtyRectangle = new Rectangle();       //Dirty rectangle    
                float percent;


                // Only the strip between the old and new fill edges is repainted: width 200, range
                // 0..100, 25 to 60 gives old 50 px, new 120 px, dirty X = 50, width 70.
                if (orientation == OrientationEnum.Horizontal)
                {
                    percent = (float)(val - min) / (float)(max - min);   //Calculate percentage of the new value
                    newValueRectangle.Width = (int)((float)newValueRectangle.Width * percent); //set new number
                    percent = (float)(oldValue - min) / (float)(max - min);  //Calculate the rectangle holding the old procent
                    oldValueRectangle.Width = (int)((float)oldValueRectangle.Width * percent);  //Save old wdidth number
                    if (newValueRectangle.Width > oldValueRectangle.Width)
                    {
                        dirtyRectangle.X = oldValueRectangle.Size.Width;
                        dirtyRectangle.Width = newValueRectangle.Width - oldValueRectangle.Width;
                    }
                    else
                    {
                        dirtyRectangle.X = newValueRectangle.Size.Width;
                        dirtyRectangle.Width = oldValueRectangle.Width - newValueRectangle.Width;
                    }
                    dirtyRectangle.Height = Height;
                }
                else /* vertical orientation */ {
                    // The vertical fill moves its top edge, so the whole client area is repainted.
                    dirtyRectangle = ClientRectangle;
                }
                Invalidate(dirtyRectangle);					  //Invalidate CLientRectangkle to make system update the progressbar
            }
        }




        private void customProgressBar_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the pause label centered horizontally along the top edge.
            pauseLabel.Location = new Point((Width - pauseLabel.Width) / 2, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(customProgressBar));
            this.pauseLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pauseLabel
            // 
            resources.ApplyResources(this.pauseLabel, "pauseLabel");
            this.pauseLabel.BackColor = System.Drawing.Color.Transparent;
            this.pauseLabel.ForeColor = System.Drawing.Color.DimGray;
            this.pauseLabel.Name = "pauseLabel";
            // 
            // customProgressBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pauseLabel);
            this.Name = "customProgressBar";
            this.SizeChanged += new System.EventHandler(this.customProgressBar_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
