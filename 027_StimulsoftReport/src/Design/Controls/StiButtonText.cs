/*
 * An edit box that looks editable but cannot be typed into: the inner input is read-only with the
 * window background kept, while ReadOnly always reports false and ignores assignments.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Stimulsoft.Controls;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    internal class StiButtonText : StiEditBox
    {
        public override bool ReadOnly
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public StiButtonText()
            : base()
        {
            this.Input.ReadOnly = true;
            this.Input.BackColor = SystemColors.Window;
            this.BackColor = SystemColors.Window;
        }
    }
}
