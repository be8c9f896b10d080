using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Wizards
{
    /// <summary>
    /// The filter page of the report wizard for one data source: filter rows (one
    /// StiFilterZoneControl each), how they are joined (and / or) and whether filtering is on.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColumnsFilters : UserControl
    {
        #region Fields
        public RadioButton rbAnd;
        public RadioButton rbOr;
        public CheckBox cbFilterOn;
        private Button btAddFilter;
        private Button btRemoveFilter;
        private Panel panelTop;
        private StiZoneContainerControl zcFilters;
        private StiDataSource dataSource;
        private StiBusinessObject businessObject;
        #endregion

        #region Properties
        /// <summary>
        /// The data source whose columns the rows filter.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
            }
        }

        /// <summary>
        /// The business object whose columns the rows filter (the band editor's business object page), in place of a
        /// data source.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBusinessObject BusinessObject
        {
            get
            {
                return this.businessObject;
            }
            set
            {
                this.businessObject = value;
            }
        }

        /// <summary>
        /// The report whose expressions the rows edit; the report of the data source or business object when none is set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport Report { get; set; }

        /// <summary>
        /// The container of the filter rows.
        /// </summary>
        [Browsable(false)]
        public StiZoneContainerControl ZoneContainerControl => this.zcFilters;

        /// <summary>
        /// How the rows are joined: all of them (And) or one of them (Or).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiFilterMode FilterMode
        {
            get
            {
                return this.rbOr.Checked ? StiFilterMode.Or : StiFilterMode.And;
            }
            set
            {
                this.rbAnd.Checked = value == StiFilterMode.And;
                this.rbOr.Checked = value == StiFilterMode.Or;
            }
        }

        /// <summary>
        /// Whether the filtering is on.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FilterOn
        {
            get
            {
                return this.cbFilterOn.Checked;
            }
            set
            {
                this.cbFilterOn.Checked = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the rows into the filters of the data band; the collection is cleared first.
        /// </summary>
        public void FillFilters(StiFiltersCollection filters)
        {
            filters.Clear();

            // Rows are kept in the order they were added.
            for (int index = this.zcFilters.Controls.Count - 1; index >= 0; index--)
            {
                var zone = (StiFilterZoneControl)this.zcFilters.Controls[index];

                var item = zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression")
                    ? StiFilterItem.Expression
                    : StiFilterItem.Value;
                var condition = FromText(zone.cbCondition.Text, "StiFilterCondition", StiFilterCondition.EqualTo);
                var dataType = FromText(zone.cbDataType.Text, "StiFilterDataType", StiFilterDataType.String);

                string value1;
                string value2;
                if (dataType == StiFilterDataType.DateTime)
                {
                    value1 = zone.dtpValue1.Value.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
                    value2 = zone.dtpValue2.Value.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (dataType == StiFilterDataType.Boolean)
                {
                    value1 = zone.comboBoxBoolean.Text;
                    value2 = string.Empty;
                }
                else
                {
                    value1 = zone.tbValue1.Text;
                    value2 = zone.tbValue2.Text;
                }

                // Only Between and NotBetween read the second value.
                if (condition != StiFilterCondition.Between && condition != StiFilterCondition.NotBetween)
                    value2 = string.Empty;

                string expression = string.Empty;
                string column = zone.cbColumn.Text;
                if (item == StiFilterItem.Expression)
                {
                    expression = "{" + zone.tbExpression.Text + "}";
                    value1 = value2 = column = string.Empty;
                }

                filters.Add(new StiFilter(item, column, condition, value1, value2, dataType, expression));
            }
        }

        /// <summary>
        /// Shows a row for each of the given filters in place of the rows shown before.
        /// </summary>
        public void BuildFilters(StiFiltersCollection filters)
        {
            this.zcFilters.Controls.Clear();
            foreach (StiFilter filter in filters)
            {
                var zone = AddLevel();
                zone.cbItem.Text = StiLocalization.Get("PropertyEnum", "StiFilterItem" + filter.Item);
                zone.cbDataType.Text = StiLocalization.Get("PropertyEnum", "StiFilterDataType" + filter.DataType);
                zone.cbCondition.Text = StiLocalization.Get("PropertyEnum", "StiFilterCondition" + filter.Condition);
                zone.cbColumn.Text = filter.Column;
                zone.tbValue1.Text = filter.Value1;
                zone.tbValue2.Text = filter.Value2;

                // The expression is kept in braces; the row shows it without them.
                var expression = (filter.Expression ?? string.Empty).Trim();
                if (expression.StartsWith("{")) expression = expression.Substring(1);
                if (expression.EndsWith("}")) expression = expression.Substring(0, expression.Length - 1);
                zone.tbExpression.Text = expression;
            }
        }

        /// <summary>
        /// The enum value whose localized name the combo box shows.
        /// </summary>
        private static T FromText<T>(string text, string prefix, T defaultValue) where T : struct
        {
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                if (StiLocalization.Get("PropertyEnum", prefix + value) == text)
                    return value;
            }
            return defaultValue;
        }

        private StiFilterZoneControl AddLevel()
        {
            var zone = new StiFilterZoneControl(this.Report ?? this.dataSource?.Dictionary?.Report ?? this.businessObject?.Dictionary?.Report);

            zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));

            foreach (StiFilterDataType dataType in Enum.GetValues(typeof(StiFilterDataType)))
            {
                if (dataType == StiFilterDataType.Expression) continue;
                zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataType" + dataType));
            }

            // The data type fills the conditions, which the item then shows or hides.
            zone.cbDataType.SelectedIndex = 0;
            zone.cbItem.SelectedIndex = 0;
            zone.cbColumn.TreeNodesFill += new StiTreeViewBox.TreeNodesFillEventHandler(this.cbColumn_TreeNodesFill);
            zone.cbColumn.ValueChanged += new StiTreeViewBox.ValueChangedEventHandler(this.cbColumn_ValueChanged);

            this.zcFilters.Controls.Add(zone);
            this.zcFilters.Controls.SetChildIndex(zone, 0);
            UpdateStates();
            return zone;
        }

        private void UpdateStates()
        {
            this.rbAnd.Enabled = this.rbOr.Enabled = this.zcFilters.Controls.Count > 1;
            this.cbFilterOn.Enabled = this.zcFilters.Controls.Count > 0;
        }

        private void Localize()
        {
            this.btAddFilter.Text = StiLocalization.Get("FormBand", "AddFilter");
            this.btRemoveFilter.Text = StiLocalization.Get("FormBand", "RemoveFilter");
            this.rbAnd.Text = StiLocalization.Get("Report", "FilterAnd");
            this.rbOr.Text = StiLocalization.Get("Report", "FilterOr");
            this.cbFilterOn.Text = StiLocalization.Get("PropertyMain", "FilterOn");
        }
        #endregion

        #region Handlers
        private void btAddFilter_Click(object sender, EventArgs e)
        {
            AddLevel();
        }

        private void btRemoveFilter_Click(object sender, EventArgs e)
        {
            this.zcFilters.RemoveFocused();
            UpdateStates();
        }

        private void cbColumn_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            if (this.dataSource == null && this.businessObject == null) return;

            e.TreeView.ImageList = StiDataBuilder.Images;
            var node = new TreeNodeEx();
            if (this.dataSource != null)
                new StiDataBuilder().BuildDataSource(this.dataSource, ref node, false, true);
            else
                new StiDataBuilder().BuildBusinessObject(this.businessObject, ref node, false, true);
            if (node != null && node.Nodes.Count > 0) e.Nodes.Add(node);
        }

        private void cbColumn_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            // Only columns are taken: the path without the data source (or business object) name, as the filter keeps it.
            var node = e.TreeView.SelectedNode;
            if (node == null || !(node.Tag is StiDataColumn))
            {
                e.Text = string.Empty;
                return;
            }

            var path = StiDataBuilder.GetColumnPathFromNodeWithAlias(node);
            e.Text = path.Substring(path.IndexOf(".") + 1);
        }
        #endregion

        public StiColumnsFilters()
        {
            this.panelTop = new Panel();
            this.btAddFilter = new Button();
            this.btRemoveFilter = new StiButtonNotSelectable();
            this.rbAnd = new RadioButton();
            this.rbOr = new RadioButton();
            this.cbFilterOn = new CheckBox();
            this.zcFilters = new StiZoneContainerControl();
            this.SuspendLayout();

            this.btAddFilter.Location = new System.Drawing.Point(4, 4);
            this.btAddFilter.Size = new System.Drawing.Size(100, 23);
            this.btAddFilter.Click += new EventHandler(this.btAddFilter_Click);

            this.btRemoveFilter.Location = new System.Drawing.Point(108, 4);
            this.btRemoveFilter.Size = new System.Drawing.Size(100, 23);
            this.btRemoveFilter.Click += new EventHandler(this.btRemoveFilter_Click);

            this.rbAnd.Location = new System.Drawing.Point(220, 6);
            this.rbAnd.Size = new System.Drawing.Size(60, 20);
            this.rbAnd.Checked = true;

            this.rbOr.Location = new System.Drawing.Point(284, 6);
            this.rbOr.Size = new System.Drawing.Size(60, 20);

            this.cbFilterOn.Location = new System.Drawing.Point(350, 6);
            this.cbFilterOn.Size = new System.Drawing.Size(120, 20);
            this.cbFilterOn.Checked = true;

            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Height = 31;
            this.panelTop.Controls.AddRange(new Control[] { this.btAddFilter, this.btRemoveFilter, this.rbAnd, this.rbOr, this.cbFilterOn });

            this.zcFilters.Dock = DockStyle.Fill;

            this.Controls.Add(this.zcFilters);
            this.Controls.Add(this.panelTop);
            this.Size = new System.Drawing.Size(480, 300);
            this.ResumeLayout(false);

            if (!DesignMode) Localize();
            UpdateStates();
        }
    }
}
