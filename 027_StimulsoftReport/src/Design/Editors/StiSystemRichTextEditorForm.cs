using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Editors
{
    /// <summary>
    /// The dialog that edits the source of a rich text component (StiRichTextEditor.EditSystemText):
    /// its RTF text, a data column or a URL. OK makes the chosen page the only source.
    /// </summary>
    public class StiSystemRichTextEditorForm : StiForm
    {
        #region Fields
        private readonly StiReport report;
        private readonly StiRichText richText;
        private TabControl tabControl;
        private TabPage pageText;
        private TabPage pageDataColumn;
        private TabPage pageDataUrl;
        private StiRichTextEditorControl editorControl;
        private TreeView treeViewDataColumn;
        private StiTextBox textBoxDataUrl;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private Panel panelButtons;
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            report.IsModified = true;
            richText.ResetSourceProperties();

            if (tabControl.SelectedTab == pageText)
            {
                // The RTF is kept in its stored form, the reverse of the reading in the constructor.
                richText.Text.Value = XmlConvert.EncodeName(StiRichText.PackRtf(editorControl.Text));
            }
            else if (tabControl.SelectedTab == pageDataColumn)
            {
                // Only a column node gives a path; the "No" node clears the column.
                richText.DataColumn = treeViewDataColumn.SelectedNode?.Tag as string ?? string.Empty;
            }
            else if (tabControl.SelectedTab == pageDataUrl)
            {
                richText.DataUrl.Value = textBoxDataUrl.Text;
            }

            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Methods
        private void BuildDataColumns()
        {
            var nodeNo = treeViewDataColumn.Nodes.Add(StiLocalization.Get("Report", "No"));
            treeViewDataColumn.SelectedNode = nodeNo;

            if (report == null) return;

            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                var nodeDataSource = treeViewDataColumn.Nodes.Add(dataSource.Name);
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    var path = $"{dataSource.Name}.{column.Name}";
                    var node = nodeDataSource.Nodes.Add(column.Name);
                    node.Tag = path;

                    if (path == richText.DataColumn)
                        treeViewDataColumn.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// The start page is the one asked for, else that of the source the component has.
        /// </summary>
        private void SelectStartPage(StiRichTextEditorStartTab? startTab)
        {
            if (startTab == null)
            {
                startTab = !string.IsNullOrWhiteSpace(richText.DataUrl?.Value) ? StiRichTextEditorStartTab.DataUrl
                    : !string.IsNullOrEmpty(richText.DataColumn) ? StiRichTextEditorStartTab.DataColumn
                    : StiRichTextEditorStartTab.Text;
            }

            tabControl.SelectedTab = startTab == StiRichTextEditorStartTab.DataUrl ? pageDataUrl
                : startTab == StiRichTextEditorStartTab.DataColumn ? pageDataColumn
                : pageText;
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("Components", "StiRichText");
            this.pageText.Text = StiLocalization.Get("PropertyMain", "Text");
            this.pageDataColumn.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.pageDataUrl.Text = StiLocalization.Get("PropertyMain", "URL");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void InitializeComponent()
        {
            this.editorControl = new StiRichTextEditorControl { Dock = DockStyle.Fill };
            this.treeViewDataColumn = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            this.textBoxDataUrl = new StiTextBox { Dock = DockStyle.Top };

            this.pageText = new TabPage();
            this.pageText.Controls.Add(this.editorControl);
            this.pageDataColumn = new TabPage();
            this.pageDataColumn.Controls.Add(this.treeViewDataColumn);
            this.pageDataUrl = new TabPage { Padding = new Padding(8) };
            this.pageDataUrl.Controls.Add(this.textBoxDataUrl);

            this.tabControl = new TabControl { Dock = DockStyle.Fill };
            this.tabControl.TabPages.AddRange(new[] { this.pageText, this.pageDataColumn, this.pageDataUrl });

            this.buttonOk = new StiButton { Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.buttonCancel = new StiButton { Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            this.panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            this.buttonOk.Location = new Point(this.panelButtons.Width - 164, 8);
            this.buttonCancel.Location = new Point(this.panelButtons.Width - 84, 8);
            this.buttonOk.Click += ButtonOk_Click;
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.buttonCancel);

            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelButtons);

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(706, 450);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        #endregion

        public StiSystemRichTextEditorForm(StiReport report, StiRichText richText, StiRichTextEditorStartTab? startTab = null)
        {
            this.report = report;
            this.richText = richText;

            InitializeComponent();

            this.editorControl.Report = report;
            this.editorControl.Text = richText.RtfText;
            this.textBoxDataUrl.Text = richText.DataUrl?.Value ?? string.Empty;
            BuildDataColumns();
            SelectStartPage(startTab);

            Localize();
        }
    }
}
