/*
 * Button-edit control whose text cannot be typed in, while its ReadOnly property always reports
 * false and ignores assignments.
 */
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]
    internal class StiButtonText : StiButtonEdit
    {
        #region Properties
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
        #endregion

        public StiButtonText()
        {
            // Typing is blocked on the inner text box, and the window color keeps it from looking
            // disabled.
            this.TextBox.ReadOnly = true;
            this.TextBox.BackColor = SystemColors.Window;
            this.BackColor = SystemColors.Window;
        }

    }
}
