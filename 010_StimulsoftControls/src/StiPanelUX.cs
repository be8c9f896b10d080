/*
 * A panel whose colors follow the shared StiUX theme. ForeColor always reads the theme's input
 * foreground, and BackColor reads the normal or the darker background depending on
 * IsDarkerBackground. Assigned colors are stored in the base only while the theme is not dark.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiPanelUX : Panel
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return StiUX.InputForeground;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                if (!IsDarkerBackground)
                    return StiUX.Background;
                else
                    return StiUX.BackgroundDark;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.BackColor = value;
            }
        }

        /// <summary>
        /// Changing this does not repaint. The other color is picked up the next time BackColor is
        /// read.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDarkerBackground { get; set; }
        #endregion
    }
}
