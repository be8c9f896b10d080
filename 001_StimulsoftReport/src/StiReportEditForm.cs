using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The reports browser's dialog of a report's name, alias, author and description (new, edit and
    /// clone of a report). OK writes the texts into the report; Cancel leaves it as it was.
    /// </summary>
    public class StiReportEditForm : StiForm
    {
        #region Fields
        private readonly StiReport report;
        private readonly TextBox ebName = new TextBox();
        private readonly TextBox ebAlias = new TextBox();
        private readonly TextBox ebAuthor = new TextBox();
        private readonly TextBox ebDescription = new TextBox();
        private readonly StiButton btOk = new StiButton();
        private readonly StiButton btCancel = new StiButton();
        #endregion

        #region Methods
        private Label AddRow(string text, TextBox box, int top, int height = 20)
        {
            var label = new Label { Text = text, Location = new Point(12, top + 3), Size = new Size(100, 16) };
            box.Location = new Point(116, top);
            box.Size = new Size(280, height);
            Controls.Add(label);
            Controls.Add(box);
            return label;
        }
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            report.ReportName = ebName.Text;
            report.ReportAlias = ebAlias.Text;
            report.ReportAuthor = ebAuthor.Text;
            report.ReportDescription = ebDescription.Text;
        }
        #endregion

        #region Constructors
        public StiReportEditForm(StiReport report)
        {
            this.report = report;

            Text = StiLocalization.Get("FormReportSetup", "title");
            ClientSize = new Size(410, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            AddRow(StiLocalization.Get("Report", "LabelName"), ebName, 12);
            AddRow(StiLocalization.Get("Report", "LabelAlias"), ebAlias, 40);
            AddRow(StiLocalization.Get("Report", "LabelAuthor"), ebAuthor, 68);
            ebDescription.Multiline = true;
            AddRow(StiLocalization.Get("PropertyMain", "Description"), ebDescription, 96, 56);

            ebName.Text = report.ReportName;
            ebAlias.Text = report.ReportAlias;
            ebAuthor.Text = report.ReportAuthor;
            ebDescription.Text = report.ReportDescription;

            btOk.Text = StiLocalization.Get("Buttons", "Ok");
            btOk.DialogResult = DialogResult.OK;
            btOk.Location = new Point(224, 164);
            btOk.Size = new Size(84, 26);
            btOk.Click += ButtonOk_Click;

            btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new Point(314, 164);
            btCancel.Size = new Size(84, 26);

            Controls.Add(btOk);
            Controls.Add(btCancel);
            AcceptButton = btOk;
            CancelButton = btCancel;
        }
        #endregion
    }
}
