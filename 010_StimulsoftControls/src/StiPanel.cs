using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Panel painted with a theme fill (BackFill) and, while AllowDrawBorder is set, a one-pixel
    /// border in the colour GetBorderColor gives.
    /// </summary>
    [ToolboxItem(false)]
    public class StiPanel : Panel, IStiVisualThemeControl, IStiControlTheme
    {
        #region IStiVisualThemeControl
        public virtual void RefreshThemeColors()
        {
            base.BackColor = StiFillHelper.GetColor(BackFill, ControlTheme);
            Invalidate();
        }
        #endregion

        #region IStiControlTheme
        private StiControlTheme? controlTheme;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return controlTheme;
            }
            set
            {
                if (controlTheme != value)
                {
                    controlTheme = value;
                    RefreshThemeColors();
                }
            }
        }

        private Color? controlAccentColor;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return controlAccentColor;
            }
            set
            {
                if (controlAccentColor != value)
                {
                    controlAccentColor = value;
                    RefreshThemeColors();
                }
            }
        }
        #endregion

        #region Properties
        private StiFill backFill = StiFill.Transparent;
        [Category("Stimulsoft")]
        [DefaultValue(StiFill.Transparent)]
        public StiFill BackFill
        {
            get
            {
                return backFill;
            }
            set
            {
                if (backFill != value)
                {
                    backFill = value;
                    RefreshThemeColors();
                }
            }
        }

        private bool allowDrawBorder;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool AllowDrawBorder
        {
            get
            {
                return allowDrawBorder;
            }
            set
            {
                if (allowDrawBorder != value)
                {
                    allowDrawBorder = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region Methods
        protected virtual Color GetBorderColor()
        {
            return StiUX.GetSeparator(ControlTheme);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // DrawRectangle covers one pixel past the width and height, so both are reduced by one
            // to keep the right and bottom edges visible.
            if (AllowDrawBorder)
                StiDrawing.DrawRectangle(e.Graphics, GetBorderColor(), 0, 0, Width - 1, Height - 1);
        }
        #endregion

        public StiPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            RefreshThemeColors();
        }
    }
}
