#if true
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Viewer
{
    [ToolboxItem(false)]
    public class StiParametersPanel : Panel, IStiControlTheme, IStiVisualThemeControl
    {
        #region IStiControlTheme
        private StiControlTheme? controlTheme;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    this.RefreshThemeColors();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color? ControlAccentColor { get; set; }

        public void RefreshThemeColors()
        {
        }
        #endregion

        #region IStiVisualThemeControl
        private bool isHorizontal;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsHorizontal
        {
            get
            {
                return this.isHorizontal;
            }
            set
            {
                if (this.isHorizontal != value)
                {
                    this.isHorizontal = value;
                    this.Invalidate();
                }
            }
        }

        private bool drawLine = true;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DrawLine
        {
            get { return this.drawLine; }
            set
            {
                if (this.drawLine != value)
                {
                    this.drawLine = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Paint
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var color = StiUX.GetSeparator(this.ControlTheme);
            if (this.drawLine)
            {
                if (this.IsHorizontal)
                    StiDrawing.DrawLine(e.Graphics, color, 0, this.Height - 1, this.Width - 1, this.Height - 1);
                else
                    StiDrawing.DrawLine(e.Graphics, color, this.Width - 1, 0, this.Width - 1, this.Height - 1);
            }
        }
        #endregion

        public StiParametersPanel()
        {
            BorderStyle = BorderStyle.None;
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
#endif
