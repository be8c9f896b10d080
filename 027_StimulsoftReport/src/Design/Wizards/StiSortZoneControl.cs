using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Wizards
{
    /// <summary>
    /// One level of the sort page of the report wizard: its caption ("Sort by" or "Then by"), the
    /// column picked from the data source tree and the direction.
    /// </summary>
    [ToolboxItem(false)]
    public class StiSortZoneControl : StiZoneControl
    {
        #region Fields
        public Label lbSortBy;
        public StiTreeViewBox cbColumn;
        public ComboBox cbOrder;
        #endregion

        public StiSortZoneControl()
        {
            this.lbSortBy = new Label();
            this.cbColumn = new StiTreeViewBox();
            this.cbOrder = new ComboBox();
            this.SuspendLayout();

            this.lbSortBy.BackColor = System.Drawing.Color.Transparent;
            this.lbSortBy.Location = new System.Drawing.Point(8, 10);
            this.lbSortBy.Size = new System.Drawing.Size(80, 16);

            this.cbColumn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbColumn.Location = new System.Drawing.Point(92, 8);
            this.cbColumn.Size = new System.Drawing.Size(220, 21);
            this.cbColumn.DropDownWidth = 400;
            this.cbColumn.MaxDropDownHeight = 300;

            this.cbOrder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cbOrder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOrder.Location = new System.Drawing.Point(320, 8);
            this.cbOrder.Size = new System.Drawing.Size(120, 21);

            this.Controls.Add(this.cbOrder);
            this.Controls.Add(this.cbColumn);
            this.Controls.Add(this.lbSortBy);
            this.Size = new System.Drawing.Size(448, 36);
            this.ResumeLayout(false);
        }
    }
}
