using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The window of the query builder that a data source's "Run query builder" opens: the query
    /// builder over the connection's metadata, OK (hands the SQL back and closes), Save (hands the
    /// SQL on without closing) and Cancel.
    /// </summary>
    public class StiQueryBuilderForm : StiForm
    {
        #region Fields
        private readonly EventHandler saveQuery;
        #endregion

        #region Properties
        public QueryBuilder QueryBuilder { get; }
        #endregion

        #region Methods
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            // The handler takes the query text as its sender.
            saveQuery?.Invoke(QueryBuilder.SQL, EventArgs.Empty);
        }
        #endregion

        public StiQueryBuilderForm(EventHandler saveQuery)
        {
            this.saveQuery = saveQuery;

            this.Text = StiLocalization.Get("FormDictionaryDesigner", "QueryBuilder");
            this.StartPosition = FormStartPosition.CenterParent;
            this.Size = new Size(900, 640);
            this.ShowInTaskbar = false;

            QueryBuilder = new QueryBuilder { Dock = DockStyle.Fill };

            var buttonOK = new Button { Text = StiLocalization.Get("Buttons", "Ok"), Size = new Size(75, 24), DialogResult = DialogResult.OK };
            var buttonCancel = new Button { Text = StiLocalization.Get("Buttons", "Cancel"), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            var buttonSave = new Button { Text = StiLocalization.Get("Buttons", "Save"), Size = new Size(75, 24) };
            buttonSave.Click += ButtonSave_Click;
            buttonSave.Visible = saveQuery != null;

            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Controls.Add(buttonOK);
            panelButtons.Controls.Add(buttonSave);

            this.Controls.Add(QueryBuilder);
            this.Controls.Add(panelButtons);
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }
    }
}
