/*
 * Form that follows the StiUX theme. In dark mode it clears its background with StiUX.Background,
 * reports StiUX.ButtonForeground as its text color and ignores assigned colors. In light mode,
 * painting and ForeColor fall back to the standard Form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;


#region StiStdForm
namespace Stimulsoft.Controls
{
    public class StiFormUX : Form, IStiVisualThemeControl
    {
        /// <summary>
        /// Left empty because themed values are read from StiUX each time they are requested.
        /// </summary>
        public void RefreshThemeColors() { }

        #region Methods.Paint
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (StiUX.IsDark)
                e.Graphics.Clear(StiUX.Background);
            else
                base.OnPaintBackground(e);
        }
        #endregion

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get => StiUX.IsDark ? StiUX.ButtonForeground : base.ForeColor;
            set
            {
                if (!StiUX.IsDark)
                    base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // Reads StiUX.Background in either mode. A light-mode assignment is stored in the base
            // but not returned here.
            get => StiUX.Background;
            set
            {
                if (!StiUX.IsDark)
                    base.BackColor = value;
            }
        }
        #endregion
    }
}
#endregion
