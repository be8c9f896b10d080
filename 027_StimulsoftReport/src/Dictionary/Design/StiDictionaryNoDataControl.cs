using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// The view the dictionary panel shows in place of its tree while the report's dictionary is
    /// empty: a link that creates a new connection, the hint that data files can be dragged in
    /// (when drag and drop is allowed) and the Show More button, which shows the empty tree.
    /// </summary>
    [ToolboxItem(false)]
    public class StiDictionaryNoDataControl : Panel
    {
        #region Fields
        private LinkLabel linkClickHere;
        private Label labelCreate;
        private Label labelDrag;
        #endregion

        #region Properties
        public Button ButtonShowMore { get; }
        #endregion

        #region Events
        /// <summary>
        /// The link that asks for a new connection is clicked.
        /// </summary>
        public event EventHandler NewConnectionClick;
        #endregion

        #region Methods
        public void Localize()
        {
            this.linkClickHere.Text = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            this.labelCreate.Text = StiLocalization.Get("FormDictionaryDesigner", "CreateNewDataSource");
            this.labelDrag.Text = StiLocalization.Get("FormDictionaryDesigner", "DragNewDataSource");
            this.ButtonShowMore.Text = StiLocalization.Get("Buttons", "ShowMore");
        }
        #endregion

        #region Handlers
        private void LinkClickHere_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            NewConnectionClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        public StiDictionaryNoDataControl()
        {
            this.BackColor = StiUX.Background;

            this.linkClickHere = new LinkLabel
            {
                Dock = DockStyle.Top,
                Height = StiScaleUI.YYI(24),
                TextAlign = ContentAlignment.BottomCenter,
                LinkColor = StiUX.Accent
            };
            this.linkClickHere.LinkClicked += LinkClickHere_LinkClicked;

            this.labelCreate = new Label
            {
                Dock = DockStyle.Top,
                Height = StiScaleUI.YYI(20),
                TextAlign = ContentAlignment.TopCenter,
                ForeColor = StiUX.Foreground
            };

            this.labelDrag = new Label
            {
                Dock = DockStyle.Top,
                Height = StiScaleUI.YYI(40),
                TextAlign = ContentAlignment.TopCenter,
                ForeColor = StiUX.Foreground,
                // Without drag and drop only the link and its caption are shown.
                Visible = StiOptions.Designer.AllowUseDragDrop
            };

            this.ButtonShowMore = new Button
            {
                Dock = DockStyle.Bottom,
                Height = StiScaleUI.YYI(28),
                FlatStyle = FlatStyle.Flat
            };

            // Docked to the top in reverse order: the last added stands first.
            this.Controls.Add(this.ButtonShowMore);
            this.Controls.Add(this.labelDrag);
            this.Controls.Add(this.labelCreate);
            this.Controls.Add(this.linkClickHere);

            this.Padding = new Padding(0, StiScaleUI.YYI(40), 0, 0);

            Localize();
        }
    }
}
