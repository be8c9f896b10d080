using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Check;

namespace Stimulsoft.Report.Design.Check
{
    /// <summary>
    /// The settings of the report checker: which checks run, grouped as errors, warnings and
    /// information. A check is switched on or off as soon as its box is ticked.
    /// </summary>
    [ToolboxItem(false)]
    public class StiCheckSettingsForm : Form
    {
        #region Fields
        internal TreeView tvChecks;
        private Label labelInfo;
        private Button btOk;
        private bool lockChecks;
        #endregion

        #region Methods
        private void LoadChecks()
        {
            this.lockChecks = true;

            var nodeChecks = new TreeNode("Checks");
            this.tvChecks.Nodes.Add(nodeChecks);

            // The groups start ticked, whatever their checks are.
            var nodeErrors = new TreeNode("Error Messages") { Tag = "Error Messages", Checked = true };
            var nodeWarnings = new TreeNode("Warning Messages") { Tag = "Warning Messages", Checked = true };
            var nodeInformations = new TreeNode("Information Messages") { Tag = "Information Messages", Checked = true };
            nodeChecks.Nodes.AddRange(new[] { nodeErrors, nodeWarnings, nodeInformations });

            foreach (StiCheck check in StiCheckEngine.Checks)
            {
                var node = new TreeNode(check.GetType().Name) { Tag = check, Checked = check.Enabled };
                if (check.Status == StiCheckStatus.Error)
                    nodeErrors.Nodes.Add(node);
                else if (check.Status == StiCheckStatus.Warning)
                    nodeWarnings.Nodes.Add(node);
                else if (check.Status == StiCheckStatus.Information)
                    nodeInformations.Nodes.Add(node);
            }

            this.tvChecks.ExpandAll();
            this.lockChecks = false;
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("Export", "Settings");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
        }
        #endregion

        #region Handlers
        private void TvChecks_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (this.lockChecks) return;

            if (e.Node.Tag is string)
            {
                // A group ticks or clears all its checks (each comes back here for its check).
                foreach (TreeNode node in e.Node.Nodes)
                    node.Checked = e.Node.Checked;
            }
            else if (e.Node.Tag is StiCheck check)
            {
                check.Enabled = e.Node.Checked;
            }
        }

        private void TvChecks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only a check has a description.
            this.labelInfo.Text = (e.Node.Tag as StiCheck)?.LongMessage ?? string.Empty;
        }
        #endregion

        public StiCheckSettingsForm()
        {
            this.tvChecks = new TreeView();
            this.labelInfo = new Label();
            this.btOk = new Button();
            var panelBottom = new Panel();
            this.SuspendLayout();

            this.tvChecks.CheckBoxes = true;
            this.tvChecks.Dock = DockStyle.Fill;
            this.tvChecks.HideSelection = false;
            this.tvChecks.AfterCheck += TvChecks_AfterCheck;
            this.tvChecks.AfterSelect += TvChecks_AfterSelect;

            this.labelInfo.Dock = DockStyle.Fill;
            this.labelInfo.Padding = new Padding(4);

            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.btOk.Location = new Point(372, 52);
            this.btOk.Size = new Size(80, 24);

            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Height = 84;
            panelBottom.Controls.Add(this.btOk);
            panelBottom.Controls.Add(this.labelInfo);
            this.btOk.BringToFront();

            this.AcceptButton = this.btOk;
            this.CancelButton = this.btOk;
            this.ClientSize = new Size(460, 420);
            this.Controls.Add(this.tvChecks);
            this.Controls.Add(panelBottom);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);

            LoadChecks();
            Localize();
        }
    }
}
