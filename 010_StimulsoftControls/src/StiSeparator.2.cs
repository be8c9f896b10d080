/*
 * A plain control that paints one separator line across its middle, horizontal or vertical as
 * SeparatorMode says, using the StiUX separator colour.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiSeparator : System.Windows.Forms.Control
    {
        #region Fields
        /// <summary>
        /// Horizontal by default, matching the DefaultValue attribute on SeparatorMode, so the
        /// designer does not serialize the default.
        /// </summary>
        private StiSeparatorMode separatorMode = StiSeparatorMode.Horizontal;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        #region Properties
        [
        Category("Stimulsoft"),
        DefaultValue(StiSeparatorMode.Horizontal)
        ]
        public StiSeparatorMode SeparatorMode
        {
            get
            {
                return this.separatorMode;
            }
            set
            {
                // Repaints only when the mode actually changes; setting the same value again does
                // nothing.
                if (this.separatorMode != value)
                {
                    this.separatorMode = value;
                    base.Invalidate();
                }
            }
        }
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (this.separatorMode == StiSeparatorMode.Horizontal)
            {
                // A line is drawn only when the length along the line exceeds 6 pixels, so very
                // short separators stay blank.
                if (this.Width > 6)
                {
                    using (Pen pen = new Pen(Base.Drawing.StiUX.Separator))
                    {
                        // Spans the full width at half the height, using integer division; for a
                        // 20x7 control the line sits at y = 3.
                        g.DrawLine(pen, 0, this.Height / 2, this.Width, this.Height / 2);
                    }
                }
            }
            else
            {
                if (this.Height > 6)
                {
                    using (Pen pen = new Pen(Base.Drawing.StiUX.Separator))
                    {
                        // Same rule for the vertical mode: the line spans the full height at x =
                        // Width / 2.
                        g.DrawLine(pen, this.Width / 2, 0, this.Width / 2, this.Height);
                    }
                }
            }
        }
        #endregion

        #region Methods.Designer generated
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
