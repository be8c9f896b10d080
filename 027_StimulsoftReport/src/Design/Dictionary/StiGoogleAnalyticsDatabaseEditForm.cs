/*
 * Edits one data connection that reads analytics data through StiGoogleAnalyticsConnector: a name
 * and alias, a service account key loaded from a JSON file, an account, property and view picked
 * from lists the connector fetches, checkable trees of metrics and dimensions, and a start and end
 * date. Callers fill the public properties and show the form, and its Load handler runs BuildAsync
 * to restore those values into the controls. Picking an account fetches and fills the properties
 * list, which in turn selects an entry and fetches the views, so the lists always fill in that
 * order. Tree checks and date controls rewrite the Metrics, Dimensions, StartDate and EndDate
 * strings. ConnectionString packs every value into one string, used both for each connector call
 * and as the dialog's result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Controls;
using System.Threading.Tasks;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Modal editor whose public properties hold the connection settings; OK closes it only when
    /// the name is non-blank and unused in the report.
    /// </summary>
    public class StiGoogleAnalyticsDatabaseEditForm : StiForm
    {
        /// <summary>
        /// Report whose connections are searched when checking that the entered name is unique.
        /// </summary>
        private StiReport report;

		/// <summary>
		/// Name box text captured on Enter, compared with the alias on Leave.
		/// </summary>
		private string oldValue;
		/// <summary>
		/// Name the connection had when the form opened; keeping it unchanged does not count as a
		/// duplicate.
		/// </summary>
		private string originalName;
        /// <summary>
        /// Metric catalog from the connector: each key maps to a dictionary that must contain
        /// "group" and "description" entries, or the tree fill throws.
        /// </summary>
        private List<KeyValuePair<string, Dictionary<string, string>>> metricsInfo;
        /// <summary>
        /// Dimension catalog in the same shape as metricsInfo.
        /// </summary>
        private List<KeyValuePair<string, Dictionary<string, string>>> dimensionsInfo;
        /// <summary>
        /// Set around programmatic Checked changes so the AfterCheck handlers ignore them instead
        /// of re-propagating and rewriting the selection strings.
        /// </summary>
        private bool lockCheckedNode;
        /// <summary>
        /// Search text for each tree, kept between refills so a rebuilt drop-down shows the same
        /// filter.
        /// </summary>
        private string textSearchMetrics = string.Empty;
        private string textSearchDimensions = string.Empty;

        /// <summary>
        /// Settings are not taken here; the caller assigns the public properties after construction
        /// and before the form loads.
        /// </summary>
        public StiGoogleAnalyticsDatabaseEditForm(StiReport report, string originalName)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();

            // In the designer only the controls are built; none of the runtime setup below runs.
            if (this.DesignMode) return;

            this.report = report;
            this.originalName = originalName;
            this.ShowIcon = false;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            // Replaces the designer minimum of decimal.MinValue, so a "days ago" count can never
            // be negative.
            this.numericStartDate.Minimum = 0;
            this.numericEndDate.Minimum = 0;

            // Localize fills the date combo boxes, which the date builders later match by text.
            Localize();
            DoScaling();
            DoTheming();
        }

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Base64EncodedAuthSecret
        {
            // Encodes the key box text as UTF-8, then Base64, so the JSON key fits inside the
            // semicolon-separated connection string; an empty box gives an empty string.
            get
            {
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(this.tbServiceAccountKey.Text));
            }
            set
            {
                // Null is decoded as an empty string, giving an empty key box.
                try
                {
                    byte[] data = Convert.FromBase64String(value ?? string.Empty);
                    this.tbServiceAccountKey.Text = Encoding.UTF8.GetString(data);
                }
                catch (FormatException) 
                {
                    // Text that is not valid Base64 clears the key rather than raising an error.
                    this.tbServiceAccountKey.Text = string.Empty;
                    return;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AccountId { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PropertyId { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ViewId { get; set; }

        /// <summary>
        /// Either "today", "yesterday", a count followed by "daysago", or an invariant "yyyy-MM-dd"
        /// date; see BuildStartDate and SetStartDate.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string StartDate { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EndDate { get; set; }

        /// <summary>
        /// Comma-separated metric keys, kept in the "a, b," form that AddKeyMetric and
        /// RemoveKeyMetric produce; readers split on commas, trim and drop empty parts.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Metrics { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Dimensions { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ConnectionString
        {
            // Formats key=value pairs joined by semicolons, e.g. AccountId "a1" and StartDate
            // "yesterday" appear as "...;AccountId=a1;...;StartDate=yesterday;...". Null values
            // become empty, and the secret is read live from the key box.
            get
            {
                return string.Format("Base64EncodedAuthSecret={0};AccountId={1};PropertyId={2};ViewId={3};Metrics={4};Dimensions={5};StartDate={6};EndDate={7}", 
                    this.Base64EncodedAuthSecret,
                    this.AccountId,
                    this.PropertyId,
                    this.ViewId,
                    this.Metrics,
                    this.Dimensions,
                    this.StartDate,
                    this.EndDate);
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Remembers the name before editing so Leave can tell whether the alias was still tracking
        /// it.
        /// </summary>
        private void TextBoxName_Enter(object sender, System.EventArgs e)
		{
			oldValue = this.tbName.Text;							
		}

		private void TextBoxName_Leave(object sender, System.EventArgs e)
		{
			// The alias is replaced only when it still equals the name as it was on entry, e.g.
			// name and alias both "Conn1" and the name edited to "Sales" makes the alias "Sales";
			// a hand-edited alias is left alone.
			if(oldValue == this.tbAlias.Text)
			{				
				this.tbAlias.Text = this.tbName.Text;
			}
		}

        /// <summary>
        /// Loads a JSON key file into the read-only key box, then asks the connector for accounts
        /// with the new key.
        /// </summary>
        private async void ButtonOpenServiceAccountKeyFile_Click(object sender, EventArgs e)
		{
			using (var dialog = new OpenFileDialog())
			{
				dialog.DefaultExt = "json";
				dialog.Filter = "JSON files|*.json";
				dialog.RestoreDirectory = true;

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					List<KeyValuePair<string, string>> accounts;
					try
					{
						// Filling the box first matters because ConnectionString reads the key
						// from it.
						this.tbServiceAccountKey.Lines = File.ReadAllLines(dialog.FileName);

						RunProgress();

						accounts = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetAccountsAsync();
					}
					catch
					{
						// Any read or connector failure ends the handler silently and leaves the
						// account list as it was; finally still hides the spinner.
						return;
					}
					finally
					{
						StopProgress();
					}

					// Filling accounts selects one, which starts the chain that loads properties
					// and then views.
					FillAccounts(accounts);
				}
			}
		}

		/// <summary>
		/// Clears the key and the three lists; the stored AccountId, PropertyId and ViewId are not
		/// reset here.
		/// </summary>
		private void ButtonRemoveServiceAccountKeyFile_Click(object sender, EventArgs e)
		{
			this.tbServiceAccountKey.Lines = null;

			this.comboBoxAccount.Items.Clear();
			this.comboBoxProperty.Items.Clear();
			this.comboBoxView.Items.Clear();
		}

		/// <summary>
		/// Runs whenever FillAccounts sets a selection as well as on user choice; it stores the
		/// account id and loads that account's properties.
		/// </summary>
		private async void ComboBoxAccount_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.AccountId = ((StiGAEntityInfo)this.comboBoxAccount.SelectedItem).Id;
			// A null id stops the chain before any connector call.
			if (this.AccountId == null) return;

			List<KeyValuePair<string, string>> properties;
			try
			{
				RunProgress();

				properties = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetPropertiesAsync(this.AccountId);
			}
			catch
			{
				return;
			}
			finally
			{
				StopProgress();
			}

			// Filling properties selects one, which triggers ComboBoxProperty_SelectedIndexChanged
			// and so the views.
			FillPproperties(properties);
		}

		/// <summary>
		/// Stores the property id and loads its views; needs both an account and a property id.
		/// </summary>
		private async void ComboBoxProperty_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.PropertyId = ((StiGAEntityInfo)this.comboBoxProperty.SelectedItem).Id;
			if (this.AccountId == null || this.PropertyId == null) return;

			List<KeyValuePair<string, string>> views;
			try
			{
				RunProgress();

				views = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetViewsAsync(this.AccountId, this.PropertyId);
			}
			catch
			{
				return;
			}
			finally
			{
				StopProgress();
			}

			FillViews(views);
		}

		/// <summary>
		/// Last step of the chain: only stores the view id, with no further fetch.
		/// </summary>
		private void ComboBoxView_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ViewId = ((StiGAEntityInfo)this.comboBoxView.SelectedItem).Id;
		}

        /// <summary>
        /// Rebuilds the metric drop-down each time the tree box asks for nodes: a flat list of
        /// matches while searching, otherwise nodes grouped by their catalog "group" value.
        /// </summary>
        private void TreeBoxMetrics_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            e.TreeView.CheckBoxes = true;
            e.TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            e.TreeView.ShowNodeToolTips = true;
            // Detaching before attaching keeps exactly one AfterCheck subscription even though
            // this method runs on every refill.
            e.TreeView.AfterCheck -= this.TreeViewMetric_AfterCheck;
            e.TreeView.AfterCheck += this.TreeViewMetric_AfterCheck;

            e.TreeView.Controls.Clear();
            e.Nodes.Clear();

            // The search panel is added only while the tree view is its parent's only child, so
            // later refills reuse the existing panel.
            if (e.TreeView.Parent.Controls.Count == 1)
            {
                var panel = new Panel
                {
                    Dock = DockStyle.Top,
                    Size = StiScaleUI.I(new Size(e.TreeView.Width - 2, StiScaleUI.I(33))),
                    Padding = new Padding(3)
                };
                panel.Height = Stimulsoft.Controls.Win.DotNetBar.StiScale2.YYI(46);

                // The box is seeded with the saved search text, and TextChanged is attached
                // afterwards so seeding does not start a refill.
                var tb = new StiTextBox
                {
                    Text = textSearchMetrics,
                    Dock = DockStyle.Fill,
                    Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                    Width = Stimulsoft.Controls.Win.DotNetBar.StiScale2.XXI(280)
                };
                tb.TextChanged += this.MetricsSearch_TextChanged;
                tb.Focus();

                var title = new Label
                {
                    ForeColor = Color.DimGray,
                    Height = Stimulsoft.Controls.Win.DotNetBar.StiScale2.YYI(15),
                    Dock = System.Windows.Forms.DockStyle.Bottom,
                    Text = Loc.Get("Editor", "BetweenMetrics")
                };

                var separator = new StiSeparator {  Dock = DockStyle.Bottom };

                panel.Controls.Add(title);
                panel.Controls.Add(separator);
                panel.Controls.Add(tb);
                e.TreeView.Parent.Controls.Add(panel);
            }

            // Parses the current selection, e.g. "users, sessions," becomes ["users", "sessions"];
            // null when Metrics is null, which leaves every node unchecked.
            List<string> metricsList = this.Metrics?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
            // Search mode lists only keys containing the text, using a case-sensitive ordinal
            // match, as flat nodes with no group parent.
            if (!string.IsNullOrEmpty(this.textSearchMetrics))
            {
                foreach (var item in this.metricsInfo)
                {
                    if (item.Key.Contains(this.textSearchMetrics))
                    {
                        var nodeChild = new TreeNode(item.Key)
                        {
                            Checked = metricsList?.Contains(item.Key) == true,
                            ToolTipText = item.Value["description"]
                        };
                        e.Nodes.Add(nodeChild);
                    }
                }
            }
            else
            {
                // Groups are created in the order their first member appears in the catalog.
                List<TreeNode> nodes = new List<TreeNode>();

                foreach (var item in this.metricsInfo)
                {
                    var groupName = item.Value["group"];
                    // Looks up an existing group by its text, so two catalog groups with the same
                    // name share one node.
                    if (!nodes.Where(n => n.Text == groupName).Any())
                    {
                        nodes.Add(new TreeNode(groupName));
                    }

                    var nodeGroup = nodes.Where(n => n.Text == groupName).FirstOrDefault();

                    bool isChecked = metricsList?.Contains(item.Key) == true;
                    var nodeChild = new TreeNode(item.Key)
                    {
                        Checked = isChecked,
                        ToolTipText = item.Value["description"]
                    };
                    nodeGroup.Nodes.Add(nodeChild);
                    if (isChecked)
                    {
                        // Groups holding a selected key open expanded, so current choices are
                        // visible.
                        nodeGroup.Expand();
                    }
                }

                // A group is checked only when all its children are; each group has at least one
                // child because it is created for one.
                foreach (var itemGroup in nodes)
                {
                    bool nodeGroupIsChecked = true;
                    foreach (TreeNode item in itemGroup.Nodes)
                    {
                        if (!item.Checked)
                        {
                            nodeGroupIsChecked = false;
                            break;
                        }
                    }
                    // The lock stops this synthesized state from running
                    // TreeViewMetric_AfterCheck.
                    this.lockCheckedNode = true;
                    itemGroup.Checked = nodeGroupIsChecked;
                    this.lockCheckedNode = false;
                    e.Nodes.Add(itemGroup);
                }
            }
        }

        /// <summary>
        /// Stores the new filter and asks the tree box to raise TreeNodesFill again.
        /// </summary>
        private void MetricsSearch_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as StiTextBox;
            this.textSearchMetrics = textBox.Text;

            this.treeBoxMetrics.RefreshTreeNodesFill();
        }

        /// <summary>
        /// Applies a user check: pushes the state to children, recomputes the parent group, then
        /// adds or removes the affected keys in Metrics.
        /// </summary>
        private void TreeViewMetric_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Ignores Checked changes made by this form itself while the lock is set.
            if (lockCheckedNode) return;

            // Checking a group checks every child, each under the lock so the children do not
            // re-enter this handler.
            foreach (TreeNode item in e.Node.Nodes)
            {
                this.lockCheckedNode = true;
                item.Checked = e.Node.Checked;
                this.lockCheckedNode = false;
            }

            // The parent group is checked only when every sibling is checked, so unchecking one
            // key unchecks its group.
            if (e.Node.Parent != null)
            {
                bool nodeGroupIsChecked = true;
                foreach (TreeNode item in e.Node.Parent.Nodes)
                {
                    if (!item.Checked)
                    {
                        nodeGroupIsChecked = false;
                        break;
                    }
                }
                this.lockCheckedNode = true;
                e.Node.Parent.Checked = nodeGroupIsChecked;
                this.lockCheckedNode = false;
            }

            // A group toggles all its child keys, e.g. checking a group of three adds three keys;
            // a leaf toggles only its own key.
            if (e.Node.Nodes.Count > 0)
            {
                foreach (TreeNode childNode in e.Node.Nodes)
                {
                    if (e.Node.Checked)
                        AddKeyMetric(childNode.Text);
                    else
                        RemoveKeyMetric(childNode.Text);
                }
            }
            else
            {
                if (e.Node.Checked)
                    AddKeyMetric(e.Node.Text);
                else
                    RemoveKeyMetric(e.Node.Text);
            }
        }

        /// <summary>
        /// Dimension counterpart of MetricsSearch_TextChanged.
        /// </summary>
        private void DimensionsSearch_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as StiTextBox;
            this.textSearchDimensions = textBox.Text;

            this.treeBoxDimensions.RefreshTreeNodesFill();
        }

        /// <summary>
        /// Same build as the metric tree, but over dimensionsInfo, the dimension search text and
        /// the Dimensions string.
        /// </summary>
        private void TreeBoxDimensions_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            e.TreeView.CheckBoxes = true;
            e.TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            e.TreeView.ShowNodeToolTips = true;
            e.TreeView.AfterCheck -= this.TreeViewDimension_AfterCheck;
            e.TreeView.AfterCheck += this.TreeViewDimension_AfterCheck;

            e.TreeView.Controls.Clear();
            e.Nodes.Clear();

            // Added once, as in the metric tree; only the hint label text differs.
            if (e.TreeView.Parent.Controls.Count == 1)
            {
                var panel = new Panel
                {
                    Dock = DockStyle.Top,
                    Size = StiScaleUI.I(new Size(e.TreeView.Width - 2, StiScaleUI.I(33))),
                    Padding = new Padding(3)
                };
                panel.Height = Stimulsoft.Controls.Win.DotNetBar.StiScale2.YYI(46);

                var tb = new StiTextBox
                {
                    Text = textSearchDimensions,
                    Dock = DockStyle.Fill,
                    Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                    Width = Stimulsoft.Controls.Win.DotNetBar.StiScale2.XXI(280)
                };
                tb.TextChanged += this.DimensionsSearch_TextChanged;
                tb.Focus();

                var title = new Label
                {
                    ForeColor = Color.DimGray,
                    Height = Stimulsoft.Controls.Win.DotNetBar.StiScale2.YYI(15),
                    Dock = System.Windows.Forms.DockStyle.Bottom,
                    Text = Loc.Get("Editor", "MaximumDimensions")
                };

                var separator = new StiSeparator { Dock = DockStyle.Bottom };

                panel.Controls.Add(title);
                panel.Controls.Add(separator);
                panel.Controls.Add(tb);
                e.TreeView.Parent.Controls.Add(panel);
            }

            // Parses Dimensions the same way metrics are parsed.
            List<string> dimList = this.Dimensions?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
            if (!string.IsNullOrEmpty(this.textSearchDimensions))
            {
                foreach (var item in this.dimensionsInfo)
                {
                    if (item.Key.Contains(this.textSearchDimensions))
                    {
                        var nodeChild = new TreeNode(item.Key)
                        {
                            Checked = dimList?.Contains(item.Key) == true,
                            ToolTipText = item.Value["description"]
                        };
                        e.Nodes.Add(nodeChild);
                    }
                }
            }
            else
            {
                List<TreeNode> nodes = new List<TreeNode>();

                foreach (var item in this.dimensionsInfo)
                {
                    var groupName = item.Value["group"];
                    if (!nodes.Where(n => n.Text == groupName).Any())
                    {
                        nodes.Add(new TreeNode(groupName));
                    }

                    var nodeGroup = nodes.Where(n => n.Text == groupName).FirstOrDefault();

                    bool isChecked = dimList?.Contains(item.Key) == true;
                    var nodeChild = new TreeNode(item.Key)
                    {
                        Checked = isChecked,
                        ToolTipText = item.Value["description"]
                    };
                    nodeGroup.Nodes.Add(nodeChild);
                    if (isChecked)
                    {
                        nodeGroup.Expand();
                    }
                }

                foreach (var itemGroup in nodes)
                {
                    bool nodeGroupIsChecked = true;
                    foreach (TreeNode item in itemGroup.Nodes)
                    {
                        if (!item.Checked)
                        {
                            nodeGroupIsChecked = false;
                            break;
                        }
                    }
                    this.lockCheckedNode = true;
                    itemGroup.Checked = nodeGroupIsChecked;
                    this.lockCheckedNode = false;
                    e.Nodes.Add(itemGroup);
                }
            }
        }

        /// <summary>
        /// Dimension counterpart of TreeViewMetric_AfterCheck, sharing the same lock field.
        /// </summary>
        private void TreeViewDimension_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (lockCheckedNode) return;

            foreach (TreeNode item in e.Node.Nodes)
            {
                this.lockCheckedNode = true;
                item.Checked = e.Node.Checked;
                this.lockCheckedNode = false;
            }

            if (e.Node.Parent != null)
            {
                bool nodeGroupIsChecked = true;
                foreach (TreeNode item in e.Node.Parent.Nodes)
                {
                    if (!item.Checked)
                    {
                        nodeGroupIsChecked = false;
                        break;
                    }
                }
                this.lockCheckedNode = true;
                e.Node.Parent.Checked = nodeGroupIsChecked;
                this.lockCheckedNode = false;
            }

            if (e.Node.Nodes.Count > 0)
            {
                foreach (TreeNode childNode in e.Node.Nodes)
                {
                    if (e.Node.Checked)
                        AddKeyDimension(childNode.Text);
                    else
                        RemoveKeyDimension(childNode.Text);
                }
            }
            else
            {
                if (e.Node.Checked)
                    AddKeyDimension(e.Node.Text);
                else
                    RemoveKeyDimension(e.Node.Text);
            }
        }

        /// <summary>
        /// Every start-date control routes to SetStartDate, which re-derives StartDate from the
        /// combo box and its helper controls.
        /// </summary>
        private void ComboBoxStartDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetStartDate();
        }

        private void ComboBoxEndDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetEndDate();
        }

        private void NumericStartDate_ValueChanged(object sender, EventArgs e)
        {
            this.SetStartDate();
        }

        private void NumericEndDate_ValueChanged(object sender, EventArgs e)
        {
            this.SetEndDate();
        }

        private void DatePickerStartValue_ValueChanged(object sender, EventArgs e)
        {
            this.SetStartDate();
        }

        private void DatePickerEndValue_ValueChanged(object sender, EventArgs e)
        {
            this.SetEndDate();
        }

        /// <summary>
        /// Opens the data source help page in the browser.
        /// </summary>
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
		}

		/// <summary>
		/// Validates the name and sets DialogResult only when it passes; on failure the form stays
		/// open with an error marker on the name box.
		/// </summary>
		private void This_OkClick(object sender, System.EventArgs e)
		{
			// When focus is still in the name box, for example when OK fires through AcceptButton,
			// Leave has not run, so the alias is synced here first.
			if (this.tbName.Focused)
				TextBoxName_Leave(null, null);
			
			// A name that is empty or only whitespace is rejected.
			if (this.tbName.Text.Trim().Length == 0)
			{
				errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);

				this.tbName.Focus();
                // At designer sizes this narrows name and alias from 630 to the key box's 570,
                // leaving space to the right, where ErrorProvider draws its icon by default.
                this.tbName.Width = tbAlias.Width = tbServiceAccountKey.Width;
            }			
			else if(this.tbName.Text != originalName && Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
			{
				// A different name that already belongs to a connection in the report is rejected;
				// keeping originalName is allowed.
				errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(tbName.Text));

				this.tbName.Focus();
                this.tbName.Width = tbAlias.Width = tbServiceAccountKey.Width;
            }
			else this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Focuses the name box, then restores the saved settings into the controls asynchronously.
		/// </summary>
		private async void This_Load(object sender, System.EventArgs e)
		{
            this.tbName.Focus();

            await BuildAsync();
		}

		/// <summary>
		/// Appends a metric key in the "key," format and shows the result in the tree box, e.g.
		/// "users," plus "sessions" gives "users, sessions,"; a key already present is ignored.
		/// </summary>
		private void AddKeyMetric(string key)
		{
			var metrics = string.Empty;
			List<string> metricsList = this.Metrics?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
			// With no current keys the string restarts as just the new key, which drops any
			// leftover blank content.
			if (metricsList == null || metricsList.Count == 0)
			{
				metrics = key + ",";
				this.Metrics = metrics;
				this.treeBoxMetrics.Text = metrics;
				return;
			}

			if (!metricsList.Contains(key))
			{
				// The IsNullOrEmpty branch is an inner guard; this path always has a non-empty
				// Metrics and appends with a leading space.
				metrics = String.IsNullOrEmpty(this.Metrics) ? key + ","  : this.Metrics + " " + key + ",";				
				this.Metrics = metrics;
                this.treeBoxMetrics.Text = metrics;
            }
        }

        /// <summary>
        /// Rebuilds Metrics without the key, e.g. "users, sessions," minus "users" gives
        /// "sessions,"; removing the last key, or a null Metrics, gives an empty string.
        /// </summary>
        private void RemoveKeyMetric(string key)
        {
            var metrics = string.Empty;
            List<string> metricsList = this.Metrics?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();

            if (metricsList != null)
            {
                // List.Remove drops only the first occurrence of the key.
                metricsList.Remove(key);
                foreach (var item in metricsList)
                {
                    // The first item gets no leading space and each later one gets " item,",
                    // matching AddKeyMetric's format.
                    metrics = String.IsNullOrEmpty(metrics) ? item + ",": metrics + " " + item + ",";
                }
            }
            this.Metrics = metrics;
            this.treeBoxMetrics.Text = metrics;
        }

        /// <summary>
        /// Dimension counterpart of AddKeyMetric.
        /// </summary>
        private void AddKeyDimension(string key)
        {
            var dimensions = string.Empty;
            List<string> dimList = this.Dimensions?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
            if (dimList == null || dimList.Count == 0)
            {
                dimensions = key + ",";
                this.Dimensions = dimensions;
                this.treeBoxDimensions.Text = dimensions;
                return;
            }

            if (!dimList.Contains(key))
            {
                dimensions = string.IsNullOrEmpty(this.Dimensions) ? key + "," : this.Dimensions + " " + key + ",";
                this.Dimensions = dimensions;
                this.treeBoxDimensions.Text = dimensions;
            }
        }

        /// <summary>
        /// Dimension counterpart of RemoveKeyMetric.
        /// </summary>
        private void RemoveKeyDimension(string key)
        {
            var dimensions = string.Empty;
            List<string> dimList = this.Dimensions?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();

            if (dimList != null)
            {
                dimList.Remove(key);
                foreach (var item in dimList)
                {
                    dimensions = string.IsNullOrEmpty(dimensions) ? item + "," : dimensions + " " + item + ",";
                }
            }
            this.Dimensions = dimensions;
            this.treeBoxDimensions.Text = dimensions;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Restores the form from its properties under the spinner; any exception is swallowed and
        /// the remaining steps are skipped, so a failed account fetch also leaves the date combos
        /// unrestored.
        /// </summary>
        private async Task BuildAsync()
        {
            RunProgress();
            try
            {
                // The catalogs must be loaded before either tree box can be opened, since the fill
                // handlers enumerate them.
                await this.LoadMetricsAsync();
                // With a stored key the account list is fetched, and FillAccounts re-selects the
                // saved AccountId, which in turn restores property and view.
                if (!string.IsNullOrEmpty(this.Base64EncodedAuthSecret))
                {
                    List<KeyValuePair<string, string>> accounts;
                    accounts = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetAccountsAsync();

                    FillAccounts(accounts);
                }
                // Shows the saved selections as the tree boxes' text.
                this.treeBoxMetrics.Text = this.Metrics;
                this.treeBoxDimensions.Text = this.Dimensions;

                // Dates are restored last, after the combo boxes were filled by Localize in the
                // constructor.
                BuildStartDate();
                BuildEndDate();
            }
            catch { }
            finally
            {
                StopProgress();
            }
        }

        /// <summary>
        /// Maps StartDate onto the combo box and helper controls, or defaults it to "yesterday"
        /// when empty, which matches the combo default Localize selects.
        /// </summary>
        private void BuildStartDate()
        {
            if (!string.IsNullOrEmpty(this.StartDate))
            {
                DateTime startDate;
                // Only the exact invariant "yyyy-MM-dd" form counts as a custom date, e.g.
                // "2020-01-31".
                if (DateTime.TryParseExact(this.StartDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out startDate))
                {
                    this.datePickerStartValue.Visible = true;
                    // Setting the value raises ValueChanged, so SetStartDate runs once with the
                    // old combo choice; the combo assignment below then reruns it and rewrites
                    // StartDate from this date, so the value must be set first.
                    this.datePickerStartValue.Value = startDate;
                    // The combo is a drop-down list, so assigning text selects the matching item
                    // and raises SelectedIndexChanged, which calls SetStartDate.
                    this.comboBoxStartDate.Text = Loc.Get("FormFormatEditor", "Custom");
                }
                else if (this.StartDate == "today")
                {
                    this.comboBoxStartDate.Text = Loc.Get("DatePickerRanges", "Today");
                }
                else if (this.StartDate == "yesterday")
                {
                    this.comboBoxStartDate.Text = Loc.Get("DatePickerRanges", "Yesterday");
                }
                else if (this.StartDate.EndsWith("daysago"))
                {
                    // Matches a count with the exact "daysago" suffix, e.g. "7daysago".
                    this.numericStartDate.Visible = true;

                    int value;
                    // Removing the suffix leaves the count, e.g. "7daysago" gives 7; if it does
                    // not parse, the spinner keeps its value.
                    if (int.TryParse(this.StartDate.Replace("daysago", ""), out value))
                        this.numericStartDate.Value = value;

                    // The "days ago" item is built with the placeholder "N", the same text
                    // Localize added, so the assignment finds it.
                    this.comboBoxStartDate.Text = string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N");
                }
            }
            else
            {
                // An empty StartDate becomes "yesterday" without touching the controls.
                this.StartDate = "yesterday";
            }
        }

        /// <summary>
        /// End-date counterpart of BuildStartDate; an empty EndDate defaults to "today", which
        /// matches the combo default.
        /// </summary>
        private void BuildEndDate()
        {
            if (!string.IsNullOrEmpty(this.EndDate))
            {
                DateTime endDate;
                if (DateTime.TryParseExact(this.EndDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out endDate))
                {
                    this.datePickerEndValue.Visible = true;
                    this.datePickerEndValue.Value = endDate;
                    this.comboBoxEndDate.Text = Loc.Get("FormFormatEditor", "Custom");
                }
                else if (this.EndDate == "today")
                {
                    this.comboBoxEndDate.Text = Loc.Get("DatePickerRanges", "Today");
                }
                else if (this.EndDate == "yesterday")
                {
                    this.comboBoxEndDate.Text = Loc.Get("DatePickerRanges", "Yesterday");
                }
                else if (this.EndDate.EndsWith("daysago"))
                {
                    this.numericEndDate.Visible = true;

                    int value;
                    if (int.TryParse(this.EndDate.Replace("daysago", ""), out value))
                        this.numericEndDate.Value = value;

                    this.comboBoxEndDate.Text = string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N");
                }
            }
            else
            {
                this.EndDate = "today";
            }
        }

        /// <summary>
        /// Hides both helper controls, then shows only the one the chosen item needs and writes the
        /// matching StartDate; unknown or empty combo text leaves StartDate unchanged.
        /// </summary>
        private void SetStartDate()
        {
            this.numericStartDate.Visible = false;
            this.datePickerStartValue.Visible = false;

            if (string.IsNullOrEmpty(this.comboBoxStartDate.Text))
                return;

            string text = this.comboBoxStartDate.Text;
            // Items are matched by the same localized strings Localize added, so both places must
            // use the same resource keys.
            if (text == Loc.Get("FormFormatEditor", "Custom"))
            {
                this.datePickerStartValue.Visible = true;
                // Stored in invariant "yyyy-MM-dd" form, e.g. "2020-01-31", the only date form
                // BuildStartDate parses back.
                this.StartDate = this.datePickerStartValue.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            }
            else if(text == Loc.Get("DatePickerRanges", "Today"))
            {
                this.StartDate = "today";
            }
            else if (text == Loc.Get("DatePickerRanges", "Yesterday"))
            {
                this.StartDate = "yesterday";
            }
            else if (text == string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"))
            {
                this.numericStartDate.Visible = true;
                // The decimal count is concatenated with the suffix, e.g. 7 gives "7daysago".
                this.StartDate = this.numericStartDate.Value + "daysago";
            }
        }

        /// <summary>
        /// End-date counterpart of SetStartDate, writing EndDate.
        /// </summary>
        private void SetEndDate()
        {
            this.numericEndDate.Visible = false;
            this.datePickerEndValue.Visible = false;

            if (string.IsNullOrEmpty(this.comboBoxEndDate.Text))
                return;

            string text = this.comboBoxEndDate.Text;
            if (text == Loc.Get("FormFormatEditor", "Custom"))
            {
                this.datePickerEndValue.Visible = true;
                this.EndDate = this.datePickerEndValue.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (text == Loc.Get("DatePickerRanges", "Today"))
            {
                this.EndDate = "today";
            }
            else if (text == Loc.Get("DatePickerRanges", "Yesterday"))
            {
                this.EndDate = "yesterday";
            }
            else if (text == string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"))
            {
                this.numericEndDate.Visible = true;
                this.EndDate = this.numericEndDate.Value + "daysago";
            }
        }

        /// <summary>
        /// Fills both catalogs on a thread-pool thread, so the await returns only once metricsInfo
        /// and dimensionsInfo are assigned.
        /// </summary>
        public async Task LoadMetricsAsync()
        {
            await Task.Run(() =>
            {
                this.LoadMetrics();
            });
        }

        /// <summary>
        /// Creates the connector from the current connection string for each catalog call.
        /// </summary>
        private void LoadMetrics()
        {
            metricsInfo = StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetMetrics();
            dimensionsInfo = StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetDimensions();
        }

        /// <summary>
        /// Sets label and button texts and fills both date combo boxes with the same four items in
        /// fixed order: Today (0), Yesterday (1), N days ago (2), Custom (3).
        /// </summary>
        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelServiceAccountKey.Text = "Service Account Key File";
            this.labelStartDate.Text = Loc.GetCleaned("Cloud", "LabelStartDate");
            this.labelEndDate.Text = Loc.GetCleaned("Cloud", "LabelEndDate");

            this.labelAccount.Text = Loc.Get("Cloud", "Account");
            this.labelProperty.Text = Loc.Get("PropertyMain", "Property");
            this.labelView.Text = Loc.Get("Cloud", "ButtonView");
            this.labelMetrics.Text = Loc.Get("Dashboard", "Metrics");
            this.labelDimensions.Text = Loc.Get("Dashboard", "Dimensions");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.comboBoxStartDate.Items.Clear();
            this.comboBoxStartDate.Items.Add(Loc.Get("DatePickerRanges", "Today"));
            this.comboBoxStartDate.Items.Add(Loc.Get("DatePickerRanges", "Yesterday"));
            this.comboBoxStartDate.Items.Add(string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"));
            this.comboBoxStartDate.Items.Add(Loc.Get("FormFormatEditor", "Custom"));
            // Start date defaults to Yesterday.
            this.comboBoxStartDate.SelectedIndex = 1;

            this.comboBoxEndDate.Items.Clear();
            this.comboBoxEndDate.Items.Add(Loc.Get("DatePickerRanges", "Today"));
            this.comboBoxEndDate.Items.Add(Loc.Get("DatePickerRanges", "Yesterday"));
            this.comboBoxEndDate.Items.Add(string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"));
            this.comboBoxEndDate.Items.Add(Loc.Get("FormFormatEditor", "Custom"));
            // End date defaults to Today.
            this.comboBoxEndDate.SelectedIndex = 0;
        }

        /// <summary>
        /// Assigns icons for the key buttons and the error provider at the current scale.
        /// </summary>
        private void DoScaling()
        {
            this.btOpenServiceAccountKeyFile.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small, true);
            this.btRemoveServiceAccountKeyFile.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);

            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning(StiImageSize.Small, true));
        }

        /// <summary>
        /// Colors the busy spinner to match the current theme.
        /// </summary>
        private void DoTheming()
        {
            this.progressPreview.BackColor = StiUX.Background;
            this.progressPreview.ProgressColor = StiUX.Accent;
        }

        /// <summary>
        /// Lists accounts as id-name pairs (Key is the id, Value the shown name) and selects the
        /// one matching AccountId, else the first, else none.
        /// </summary>
        private void FillAccounts(List<KeyValuePair<string, string>> accounts)
        {
            this.comboBoxAccount.Items.Clear();
            int selectedIdx = -1;
            int curIdx = 0;
            foreach (var account in accounts)
            {
                StiGAEntityInfo item = new StiGAEntityInfo(account.Value, account.Key);
                this.comboBoxAccount.Items.Add(item);

                // If several entries share the id, the last match wins.
                if (account.Key == this.AccountId)
                {
                    selectedIdx = curIdx;
                }
                curIdx++;
            }
            // Example: ids "a", "b", "c" with AccountId "x" select index 0; an empty list leaves
            // index -1.
            if (selectedIdx == -1 && comboBoxAccount.Items.Count > 0)
            {
                selectedIdx = 0;
            }
            // Setting the index raises SelectedIndexChanged, which stores the id and loads
            // properties.
            this.comboBoxAccount.SelectedIndex = selectedIdx;
        }

        /// <summary>
        /// Property counterpart of FillAccounts, matching on PropertyId; the selection it makes
        /// loads the views.
        /// </summary>
        private void FillPproperties(List<KeyValuePair<string, string>> properties)
        {
            this.comboBoxProperty.Items.Clear();
            int selectedIdx = -1;
            int curIdx = 0;
            foreach (var property in properties)
            {
                StiGAEntityInfo item = new StiGAEntityInfo(property.Value, property.Key);
                this.comboBoxProperty.Items.Add(item);

                if (property.Key == this.PropertyId)
                {
                    selectedIdx = curIdx;
                }
                curIdx++;
            }
            if (selectedIdx == -1 && comboBoxProperty.Items.Count > 0)
            {
                selectedIdx = 0;
            }
            this.comboBoxProperty.SelectedIndex = selectedIdx;
        }

        /// <summary>
        /// View counterpart of FillAccounts, matching on ViewId; the selection only stores the id.
        /// </summary>
        private void FillViews(List<KeyValuePair<string, string>> views)
        {
            this.comboBoxView.Items.Clear();
            int selectedIdx = -1;
            int curIdx = 0;
            foreach (var view in views)
            {
                StiGAEntityInfo item = new StiGAEntityInfo(view.Value, view.Key);
                this.comboBoxView.Items.Add(item);

                if (view.Key == this.ViewId)
                {
                    selectedIdx = curIdx;
                }
                curIdx++;
            }
            if (selectedIdx == -1 && comboBoxView.Items.Count > 0)
            {
                selectedIdx = 0;
            }
            this.comboBoxView.SelectedIndex = selectedIdx;
        }

        /// <summary>
        /// Shows the spinner in the button panel during connector calls.
        /// </summary>
        private void RunProgress()
        {
            this.progressPreview.IsRunning = true;
            this.progressPreview.Visible = true;
        }

        /// <summary>
        /// Hides the spinner; callers invoke it from finally blocks so it clears even when a call
        /// fails.
        /// </summary>
        private void StopProgress()
        {
            this.progressPreview.IsRunning = false;
            this.progressPreview.Visible = false;
        }
        #endregion

        /// <summary>
        /// Disposes the designer-created components, including the error provider, before the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// Container that owns the error provider and is released in Dispose.
        /// </summary>
        private IContainer components;
        private StiButtonPanel glButtons;
        private StiButton btOk;
        private StiButton btCancel;
        private StiLabel labelAlias;
        public StiTextBox tbAlias;
        private StiLabel labelName;
        public StiTextBox tbName;
        private StiLabel labelServiceAccountKey;
        private ErrorProvider errorProvider;
        /// <summary>
        /// Read-only, so the key can only be changed by loading a file or clearing it.
        /// </summary>
        private StiTextBox tbServiceAccountKey;
        private StiButton btOpenServiceAccountKeyFile;
        private StiLabel labelAccount;
        private StiComboBox comboBoxAccount;
        private StiComboBox comboBoxProperty;
        private StiLabel labelProperty;
        private StiComboBox comboBoxView;
        private StiLabel labelView;
        private StiLabel labelDimensions;
        /// <summary>
        /// Drop-down tree boxes whose contents come from the TreeNodesFill handlers and whose text
        /// shows the current selection string.
        /// </summary>
        public StiTreeViewBox treeBoxDimensions;
        public StiTreeViewBox treeBoxMetrics;
        private StiLabel labelMetrics;
        private StiComboBox comboBoxEndDate;
        private StiComboBox comboBoxStartDate;
        private StiLabel labelEndDate;
        private StiLabel labelStartDate;
        private Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress progressPreview;
        public StiDateTimePicker datePickerEndValue;
        public StiDateTimePicker datePickerStartValue;
        /// <summary>
        /// Spinners for the "N days ago" choice; their minimum is raised to 0 in the constructor.
        /// </summary>
        private StiNumericUpDown numericEndDate;
        private StiNumericUpDown numericStartDate;
        private StiButton btRemoveServiceAccountKeyFile;
        private StiToolButton stiToolButton1;
        private StiToolButton separatorButtons;

        /// <summary>
        /// Builds and lays out all controls and wires their events; each date choice shares one
        /// spot with its date picker and spinner, only one shown at a time, and OK and Cancel are
        /// also the form's Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelAlias = new StiLabel();
            this.labelName = new StiLabel();
            this.labelServiceAccountKey = new StiLabel();
            this.errorProvider = new ErrorProvider(this.components);
            this.tbServiceAccountKey = new StiTextBox();
            this.btOpenServiceAccountKeyFile = new StiButton();
            this.labelAccount = new StiLabel();
            this.labelProperty = new StiLabel();
            this.labelView = new StiLabel();
            this.labelDimensions = new StiLabel();
            this.labelMetrics = new StiLabel();
            this.btOk = new StiButton();
            this.btCancel = new StiButton();
            this.treeBoxMetrics = new StiTreeViewBox();
            this.treeBoxDimensions = new StiTreeViewBox();
            this.comboBoxView = new StiComboBox();
            this.comboBoxProperty = new StiComboBox();
            this.comboBoxAccount = new StiComboBox();
            this.tbAlias = new StiTextBox();
            this.tbName = new StiTextBox();
            this.glButtons = new StiButtonPanel();
            this.progressPreview = new Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress();
            this.stiToolButton1 = new StiToolButton();
            this.separatorButtons = new StiToolButton();
            this.labelStartDate = new StiLabel();
            this.labelEndDate = new StiLabel();
            this.comboBoxStartDate = new StiComboBox();
            this.comboBoxEndDate = new StiComboBox();
            this.datePickerStartValue = new StiDateTimePicker();
            this.datePickerEndValue = new StiDateTimePicker();
            this.numericStartDate = new StiNumericUpDown();
            this.numericEndDate = new StiNumericUpDown();
            this.btRemoveServiceAccountKeyFile = new StiButton();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.glButtons.SuspendLayout();
            ((ISupportInitialize)(this.datePickerStartValue)).BeginInit();
            ((ISupportInitialize)(this.datePickerEndValue)).BeginInit();
            ((ISupportInitialize)(this.numericStartDate)).BeginInit();
            ((ISupportInitialize)(this.numericEndDate)).BeginInit();
            this.SuspendLayout();
            // 
            // labelAlias
            // 
            this.labelAlias.Location = new Point(24, 91);
            this.labelAlias.Margin = new Padding(6, 0, 6, 0);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new Size(268, 38);
            this.labelAlias.TabIndex = 2;
            this.labelAlias.Text = "Alias";
            this.labelAlias.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelName
            // 
            this.labelName.Location = new Point(24, 28);
            this.labelName.Margin = new Padding(6, 0, 6, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(268, 38);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelServiceAccountKey
            // 
            this.labelServiceAccountKey.Location = new Point(24, 153);
            this.labelServiceAccountKey.Margin = new Padding(6, 0, 6, 0);
            this.labelServiceAccountKey.Name = "labelServiceAccountKey";
            this.labelServiceAccountKey.Size = new Size(268, 46);
            this.labelServiceAccountKey.TabIndex = 4;
            this.labelServiceAccountKey.Text = "Service Account Key";
            this.labelServiceAccountKey.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // tbServiceAccountKey
            // 
            this.tbServiceAccountKey.AcceptsReturn = true;
            this.tbServiceAccountKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbServiceAccountKey.Location = new Point(304, 152);
            this.tbServiceAccountKey.Margin = new Padding(4);
            this.tbServiceAccountKey.Multiline = true;
            this.tbServiceAccountKey.Name = "tbServiceAccountKey";
            this.tbServiceAccountKey.ReadOnly = true;
            this.tbServiceAccountKey.Size = new Size(570, 167);
            this.tbServiceAccountKey.TabIndex = 2;
            this.tbServiceAccountKey.TabStop = false;
            this.tbServiceAccountKey.WordWrap = false;
            // 
            // btOpenServiceAccountKeyFile
            // 
            this.btOpenServiceAccountKeyFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btOpenServiceAccountKeyFile.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small, true);
            this.btOpenServiceAccountKeyFile.Location = new Point(883, 152);
            this.btOpenServiceAccountKeyFile.Margin = new Padding(6);
            this.btOpenServiceAccountKeyFile.Name = "btOpenServiceAccountKeyFile";
            this.btOpenServiceAccountKeyFile.Size = new Size(52, 52);
            this.btOpenServiceAccountKeyFile.TabIndex = 3;
            this.btOpenServiceAccountKeyFile.UseVisualStyleBackColor = true;
            this.btOpenServiceAccountKeyFile.Click += new EventHandler(this.ButtonOpenServiceAccountKeyFile_Click);
            // 
            // labelAccount
            // 
            this.labelAccount.Location = new Point(24, 339);
            this.labelAccount.Margin = new Padding(6, 0, 6, 0);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.Size = new Size(268, 38);
            this.labelAccount.TabIndex = 7;
            this.labelAccount.Text = "Account";
            this.labelAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelProperty
            // 
            this.labelProperty.Location = new Point(24, 401);
            this.labelProperty.Margin = new Padding(6, 0, 6, 0);
            this.labelProperty.Name = "labelProperty";
            this.labelProperty.Size = new Size(268, 38);
            this.labelProperty.TabIndex = 9;
            this.labelProperty.Text = "Property";
            this.labelProperty.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelView
            // 
            this.labelView.Location = new Point(24, 466);
            this.labelView.Margin = new Padding(6, 0, 6, 0);
            this.labelView.Name = "labelView";
            this.labelView.Size = new Size(268, 38);
            this.labelView.TabIndex = 11;
            this.labelView.Text = "View";
            this.labelView.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelDimensions
            // 
            this.labelDimensions.Location = new Point(24, 595);
            this.labelDimensions.Margin = new Padding(6, 0, 6, 0);
            this.labelDimensions.Name = "labelDimensions";
            this.labelDimensions.Size = new Size(268, 38);
            this.labelDimensions.TabIndex = 15;
            this.labelDimensions.Text = "Dimensions";
            this.labelDimensions.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelMetrics
            // 
            this.labelMetrics.Location = new Point(24, 531);
            this.labelMetrics.Margin = new Padding(6, 0, 6, 0);
            this.labelMetrics.Name = "labelMetrics";
            this.labelMetrics.Size = new Size(268, 38);
            this.labelMetrics.TabIndex = 13;
            this.labelMetrics.Text = "Metrics";
            this.labelMetrics.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btOk
            // 
            this.btOk.Dock = DockStyle.Right;
            this.btOk.FixedHeight = true;
            this.btOk.Location = new Point(618, 24);
            this.btOk.Margin = new Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(150, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.FixedHeight = true;
            this.btCancel.Location = new Point(784, 24);
            this.btCancel.Margin = new Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(150, 52);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // treeBoxMetrics
            // 
            this.treeBoxMetrics.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.treeBoxMetrics.Location = new Point(304, 527);
            this.treeBoxMetrics.Margin = new Padding(6);
            this.treeBoxMetrics.MaxDropDownHeight = 360;
            this.treeBoxMetrics.Name = "treeBoxMetrics";
            this.treeBoxMetrics.SelectOnlyTagNotNull = true;
            this.treeBoxMetrics.Size = new Size(572, 48);
            this.treeBoxMetrics.TabIndex = 8;
            this.treeBoxMetrics.TreeNodesFill += new StiTreeViewBox.TreeNodesFillEventHandler(this.TreeBoxMetrics_TreeNodesFill);
            // 
            // treeBoxDimensions
            // 
            this.treeBoxDimensions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.treeBoxDimensions.Location = new Point(304, 591);
            this.treeBoxDimensions.Margin = new Padding(6);
            this.treeBoxDimensions.MaxDropDownHeight = 360;
            this.treeBoxDimensions.Name = "treeBoxDimensions";
            this.treeBoxDimensions.SelectOnlyTagNotNull = true;
            this.treeBoxDimensions.Size = new Size(572, 48);
            this.treeBoxDimensions.TabIndex = 9;
            this.treeBoxDimensions.TreeNodesFill += new StiTreeViewBox.TreeNodesFillEventHandler(this.TreeBoxDimensions_TreeNodesFill);
            // 
            // comboBoxView
            // 
            this.comboBoxView.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxView.Location = new Point(304, 463);
            this.comboBoxView.Margin = new Padding(4);
            this.comboBoxView.Name = "comboBoxView";
            this.comboBoxView.Size = new Size(572, 48);
            this.comboBoxView.TabIndex = 7;
            this.comboBoxView.SelectedIndexChanged += new EventHandler(this.ComboBoxView_SelectedIndexChanged);
            // 
            // comboBoxProperty
            // 
            this.comboBoxProperty.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProperty.Location = new Point(304, 399);
            this.comboBoxProperty.Margin = new Padding(4);
            this.comboBoxProperty.Name = "comboBoxProperty";
            this.comboBoxProperty.Size = new Size(572, 48);
            this.comboBoxProperty.TabIndex = 6;
            this.comboBoxProperty.SelectedIndexChanged += new EventHandler(this.ComboBoxProperty_SelectedIndexChanged);
            // 
            // comboBoxAccount
            // 
            this.comboBoxAccount.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAccount.Location = new Point(304, 335);
            this.comboBoxAccount.Margin = new Padding(4);
            this.comboBoxAccount.Name = "comboBoxAccount";
            this.comboBoxAccount.Size = new Size(572, 48);
            this.comboBoxAccount.TabIndex = 5;
            this.comboBoxAccount.SelectedIndexChanged += new EventHandler(this.ComboBoxAccount_SelectedIndexChanged);
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbAlias.Location = new Point(304, 88);
            this.tbAlias.Margin = new Padding(6);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new Size(630, 48);
            this.tbAlias.TabIndex = 1;
            // 
            // tbName
            // 
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new Point(304, 24);
            this.tbName.Margin = new Padding(6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(630, 48);
            this.tbName.TabIndex = 0;
            this.tbName.Enter += new EventHandler(this.TextBoxName_Enter);
            this.tbName.Leave += new EventHandler(this.TextBoxName_Leave);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.progressPreview);
            this.glButtons.Controls.Add(this.stiToolButton1);
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Location = new Point(0, 790);
            this.glButtons.Margin = new Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new Size(958, 100);
            this.glButtons.TabIndex = 14;
            this.glButtons.TabStop = false;
            // 
            // progressPreview
            // 
            this.progressPreview.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.progressPreview.Dock = DockStyle.Right;
            this.progressPreview.Location = new Point(552, 24);
            this.progressPreview.Margin = new Padding(6);
            this.progressPreview.Name = "progressPreview";
            this.progressPreview.ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Donut;
            this.progressPreview.Size = new Size(50, 52);
            this.progressPreview.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressPreview.TabIndex = 2;
            this.progressPreview.TabStop = false;
            this.progressPreview.Visible = false;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = DockStyle.Right;
            this.stiToolButton1.Location = new Point(602, 24);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new Size(16, 52);
            this.stiToolButton1.Style = StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 12;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(768, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // labelStartDate
            // 
            this.labelStartDate.Location = new Point(24, 658);
            this.labelStartDate.Margin = new Padding(6, 0, 6, 0);
            this.labelStartDate.Name = "labelStartDate";
            this.labelStartDate.Size = new Size(268, 38);
            this.labelStartDate.TabIndex = 17;
            this.labelStartDate.Text = "Start Date";
            this.labelStartDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelEndDate
            // 
            this.labelEndDate.Location = new Point(24, 723);
            this.labelEndDate.Margin = new Padding(6, 0, 6, 0);
            this.labelEndDate.Name = "labelEndDate";
            this.labelEndDate.Size = new Size(268, 38);
            this.labelEndDate.TabIndex = 20;
            this.labelEndDate.Text = "End Date";
            this.labelEndDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxStartDate
            // 
            this.comboBoxStartDate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxStartDate.Location = new Point(304, 655);
            this.comboBoxStartDate.Margin = new Padding(4);
            this.comboBoxStartDate.Name = "comboBoxStartDate";
            this.comboBoxStartDate.Size = new Size(288, 48);
            this.comboBoxStartDate.TabIndex = 10;
            this.comboBoxStartDate.SelectedIndexChanged += new EventHandler(this.ComboBoxStartDate_SelectedIndexChanged);
            // 
            // comboBoxEndDate
            // 
            this.comboBoxEndDate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEndDate.Location = new Point(304, 719);
            this.comboBoxEndDate.Margin = new Padding(4);
            this.comboBoxEndDate.Name = "comboBoxEndDate";
            this.comboBoxEndDate.Size = new Size(288, 48);
            this.comboBoxEndDate.TabIndex = 12;
            this.comboBoxEndDate.SelectedIndexChanged += new EventHandler(this.ComboBoxEndDate_SelectedIndexChanged);
            // 
            // datePickerStartValue
            // 
            this.datePickerStartValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.datePickerStartValue.Format = DateTimePickerFormat.Short;
            this.datePickerStartValue.Location = new Point(604, 655);
            this.datePickerStartValue.Margin = new Padding(6);
            this.datePickerStartValue.Name = "datePickerStartValue";
            this.datePickerStartValue.Size = new Size(272, 48);
            this.datePickerStartValue.TabIndex = 20;
            this.datePickerStartValue.Visible = false;
            this.datePickerStartValue.ValueChanged += new EventHandler(this.DatePickerStartValue_ValueChanged);
            // 
            // datePickerEndValue
            // 
            this.datePickerEndValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.datePickerEndValue.Format = DateTimePickerFormat.Short;
            this.datePickerEndValue.Location = new Point(604, 719);
            this.datePickerEndValue.Margin = new Padding(6);
            this.datePickerEndValue.Name = "datePickerEndValue";
            this.datePickerEndValue.Size = new Size(272, 48);
            this.datePickerEndValue.TabIndex = 23;
            this.datePickerEndValue.Visible = false;
            this.datePickerEndValue.ValueChanged += new EventHandler(this.DatePickerEndValue_ValueChanged);
            // 
            // numericStartDate
            // 
            this.numericStartDate.Location = new Point(604, 655);
            this.numericStartDate.Margin = new Padding(6);
            this.numericStartDate.Maximum = decimal.MaxValue;
            this.numericStartDate.Minimum = decimal.MinValue;
            this.numericStartDate.Name = "numericStartDate";
            this.numericStartDate.Size = new Size(272, 48);
            this.numericStartDate.TabIndex = 11;
            this.numericStartDate.Value = 0;
            this.numericStartDate.Visible = false;
            this.numericStartDate.ValueChanged += new EventHandler(this.NumericStartDate_ValueChanged);
            // 
            // numericEndDate
            // 
            this.numericEndDate.Location = new Point(604, 719);
            this.numericEndDate.Margin = new Padding(6);
            this.numericEndDate.Maximum = decimal.MaxValue;
            this.numericEndDate.Minimum = decimal.MinValue;
            this.numericEndDate.Name = "numericEndDate";
            this.numericEndDate.Size = new Size(272, 48);
            this.numericEndDate.TabIndex = 13;
            this.numericEndDate.Value = 0;
            this.numericEndDate.Visible = false;
            this.numericEndDate.ValueChanged += new EventHandler(this.NumericEndDate_ValueChanged);
            // 
            // btRemoveServiceAccountKeyFile
            // 
            this.btRemoveServiceAccountKeyFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btRemoveServiceAccountKeyFile.Location = new Point(883, 211);
            this.btRemoveServiceAccountKeyFile.Margin = new Padding(6);
            this.btRemoveServiceAccountKeyFile.Name = "btRemoveServiceAccountKeyFile";
            this.btRemoveServiceAccountKeyFile.Size = new Size(52, 52);
            this.btRemoveServiceAccountKeyFile.TabIndex = 4;
            this.btRemoveServiceAccountKeyFile.UseVisualStyleBackColor = true;
            this.btRemoveServiceAccountKeyFile.Click += new EventHandler(this.ButtonRemoveServiceAccountKeyFile_Click);
            // 
            // StiGoogleAnalyticsDatabaseEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(958, 890);
            this.Controls.Add(this.btRemoveServiceAccountKeyFile);
            this.Controls.Add(this.numericEndDate);
            this.Controls.Add(this.numericStartDate);
            this.Controls.Add(this.datePickerEndValue);
            this.Controls.Add(this.datePickerStartValue);
            this.Controls.Add(this.comboBoxEndDate);
            this.Controls.Add(this.comboBoxStartDate);
            this.Controls.Add(this.labelEndDate);
            this.Controls.Add(this.labelStartDate);
            this.Controls.Add(this.treeBoxMetrics);
            this.Controls.Add(this.labelMetrics);
            this.Controls.Add(this.treeBoxDimensions);
            this.Controls.Add(this.labelDimensions);
            this.Controls.Add(this.comboBoxView);
            this.Controls.Add(this.labelView);
            this.Controls.Add(this.comboBoxProperty);
            this.Controls.Add(this.labelProperty);
            this.Controls.Add(this.comboBoxAccount);
            this.Controls.Add(this.labelAccount);
            this.Controls.Add(this.btOpenServiceAccountKeyFile);
            this.Controls.Add(this.tbServiceAccountKey);
            this.Controls.Add(this.labelServiceAccountKey);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiGoogleAnalyticsDatabaseEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "StiBigQueryDatabaseEditForm";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            this.Load += new EventHandler(this.This_Load);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.glButtons.ResumeLayout(false);
            ((ISupportInitialize)(this.datePickerStartValue)).EndInit();
            ((ISupportInitialize)(this.datePickerEndValue)).EndInit();
            ((ISupportInitialize)(this.numericStartDate)).EndInit();
            ((ISupportInitialize)(this.numericEndDate)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Combo box entry pairing a display name with the id the selection handlers read.
        /// </summary>
        private class StiGAEntityInfo
        {
            public string Name { get; set; }
            public string Id { get; set; }

            /// <summary>
            /// The combo box shows Name because it displays each item's ToString.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }

            /// <summary>
            /// Name comes first; the Fill methods pass the pair's Value as the name and its Key as
            /// the id.
            /// </summary>
            public StiGAEntityInfo(string name, string id)
            {
                this.Name = name;
                this.Id = id;
            }
        }
        #endregion
    }
}
