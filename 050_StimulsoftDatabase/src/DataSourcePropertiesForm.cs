using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Edits the properties of a source of the FROM clause: its alias.
    /// </summary>
    public class DataSourcePropertiesForm : BasePropertiesForm
    {
        private readonly TextBox textBoxAlias;

        protected override void LoadProps()
        {
            this.textBoxAlias.Text = ((DataSource)obj).Alias;
        }

        protected override void SaveProps()
        {
            ((DataSource)obj).Alias = this.textBoxAlias.Text.Trim();
        }

        /// <summary>
        /// An alias that the dialect does not read as an identifier keeps the dialog open.
        /// </summary>
        protected override void CheckCanClose()
        {
            var alias = this.textBoxAlias.Text.Trim();
            if (this.DialogResult == DialogResult.OK && alias.Length > 0 && sp != null && !sp.IsValidIdent(alias))
                throw new Exception(StiLocalization.Get("QueryBuilder", "BadAlias"));
        }

        public DataSourcePropertiesForm()
        {
            this.Text = StiLocalization.Get("QueryBuilder", "Properties");
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(300, 90);
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            var labelAlias = new Label { Text = StiLocalization.Get("PropertyMain", "Alias"), Location = new Point(12, 15), AutoSize = true };
            this.textBoxAlias = new TextBox { Location = new Point(80, 12), Width = 208, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            var buttonOK = new Button { Text = StiLocalization.Get("Buttons", "Ok"), Location = new Point(132, 54), Size = new Size(75, 24), DialogResult = DialogResult.OK };
            var buttonCancel = new Button { Text = StiLocalization.Get("Buttons", "Cancel"), Location = new Point(213, 54), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            this.Controls.AddRange(new Control[] { labelAlias, this.textBoxAlias, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }
    }
}
