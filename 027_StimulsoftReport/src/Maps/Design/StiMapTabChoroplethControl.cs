using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Map.Design;

namespace Stimulsoft.Report.Maps.Design
{
    /// <summary>
    /// The choropleth tab of the map designer form: where the map's data comes from (the columns of a data source,
    /// chosen in the map's data form, or the values typed for each region of the map), its type, the names it shows,
    /// its values and colors, and its style. Each change is made on the map at once and the designer redrawn; the
    /// form's Cancel puts back the map it opened on.
    /// </summary>
    [ToolboxItem(false)]
    public class StiMapTabChoroplethControl : UserControl
    {
        #region Fields
        private static readonly StiMapType[] MapTypes = { StiMapType.Individual, StiMapType.Group, StiMapType.Heatmap, StiMapType.HeatmapWithGroup };
        private static readonly StiDisplayNameType[] DisplayNameTypes = { StiDisplayNameType.None, StiDisplayNameType.Full, StiDisplayNameType.Short };

        private StiMapDesignerForm designerForm;
        private StiMap map;
        #endregion

        #region Methods
        private void Localize()
        {
            this.labelDataFrom.Text = StiLocalization.Get("PropertyMain", "DataSource");
            this.labelMapType.Text = StiLocalization.Get("PropertyMain", "MapType");
            this.labelDisplayNameType.Text = StiLocalization.Get("PropertyMain", "DisplayNameType");

            this.comboBoxDataFrom.Items.Add(StiLocalization.Get("Chart", "DataColumns"));
            this.comboBoxDataFrom.Items.Add(StiLocalization.Get("PropertyEnum", "FormStartPositionManual"));

            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeIndividual"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeGroup"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeHeatmap"));
            this.comboBoxMapType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMapTypeHeatmapWithGroup"));

            this.comboBoxDisplayNameType.Items.Add(StiLocalization.Get("PropertyEnum", "StiDisplayNameTypeNone"));
            this.comboBoxDisplayNameType.Items.Add(StiLocalization.Get("PropertyEnum", "StiDisplayNameTypeFull"));
            this.comboBoxDisplayNameType.Items.Add(StiLocalization.Get("PropertyEnum", "StiDisplayNameTypeShort"));

            this.checkBoxShowValue.Text = StiLocalization.Get("PropertyMain", "ShowValue");
            this.checkBoxColorEach.Text = StiLocalization.Get("PropertyMain", "ColorEach");
            this.buttonDataColumns.Text = StiLocalization.Get("Map", "LinkDataForm");

            this.columnKey.HeaderText = StiLocalization.Get("PropertyMain", "Key");
            this.columnName.HeaderText = StiLocalization.Get("PropertyMain", "Name");
            this.columnValue.HeaderText = StiLocalization.Get("PropertyMain", "Value");
            this.columnGroup.HeaderText = StiLocalization.Get("FormTitles", "GroupConditionForm");
            this.columnColor.HeaderText = StiLocalization.Get("PropertyMain", "Color");
        }

        /// <summary>
        /// Fills the grid with the regions of the map, each with the data the map holds for it.
        /// </summary>
        private void UpdateData()
        {
            this.gridData.Rows.Clear();

            var data = this.map.GetMapData().Where(d => d.Key != null).GroupBy(d => d.Key)
                .ToDictionary(d => d.Key, d => d.First(), StringComparer.InvariantCultureIgnoreCase);
            var container = StiMapLoader.LoadResource(this.map.Report, this.map.MapIdent, this.map.Language);
            var keys = container != null ? container.Paths.Select(p => p.Key).ToList() : new List<string>();
            keys.AddRange(data.Keys.Where(k => !keys.Contains(k, StringComparer.InvariantCultureIgnoreCase)));

            foreach (var key in keys.OrderBy(k => k))
            {
                data.TryGetValue(key, out var item);
                this.gridData.Rows.Add(key, item?.Name, item?.Value, item?.Group, item?.Color);
            }
        }

        /// <summary>
        /// Gives the map the data of the regions typed in the grid (those with a name, value, group or color).
        /// </summary>
        private void ApplyData()
        {
            var data = new List<StiMapData>();
            foreach (DataGridViewRow row in this.gridData.Rows)
            {
                var item = new StiMapData(row.Cells[0].Value as string)
                {
                    Name = GetText(row.Cells[1]),
                    Value = GetText(row.Cells[2]),
                    Group = GetText(row.Cells[3]),
                    Color = GetText(row.Cells[4])
                };

                if (item.Name != null || item.Value != null || item.Group != null || item.Color != null)
                    data.Add(item);
            }

            if (data.Count == 0)
                this.map.MapData = null;
            else
                this.map.SetMapData(data);
        }

        private static string GetText(DataGridViewCell cell)
        {
            var text = cell.Value?.ToString();
            return string.IsNullOrWhiteSpace(text) ? null : text;
        }

        /// <summary>
        /// Shows the columns the map type uses and the parts of the data source chosen.
        /// </summary>
        private void UpdateControls()
        {
            var mapType = this.map.MapType;
            var group = mapType == StiMapType.Group || mapType == StiMapType.HeatmapWithGroup;

            this.columnGroup.Visible = group;
            this.columnColor.Visible = mapType == StiMapType.Individual && this.map.ColorEach;
            this.checkBoxColorEach.Visible = mapType == StiMapType.Individual;

            var columns = this.map.DataFrom == StiMapSource.DataColumns;
            this.buttonDataColumns.Visible = columns;
            this.gridData.Visible = !columns;
        }

        private void UpdateDesigner()
        {
            this.designerForm.DesignerControl?.Refresh();
        }
        #endregion

        #region Handlers
        private void ComboBoxDataFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.map.DataFrom = this.comboBoxDataFrom.SelectedIndex == 0 ? StiMapSource.DataColumns : StiMapSource.Manual;
            this.UpdateControls();
            this.UpdateDesigner();
        }

        private void ComboBoxMapType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.map.MapType = MapTypes[Math.Max(0, this.comboBoxMapType.SelectedIndex)];
            this.UpdateControls();
            this.UpdateDesigner();
        }

        private void ComboBoxDisplayNameType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.map.DisplayNameType = DisplayNameTypes[Math.Max(0, this.comboBoxDisplayNameType.SelectedIndex)];
            this.UpdateDesigner();
        }

        private void CheckBoxShowValue_CheckedChanged(object sender, EventArgs e)
        {
            this.map.ShowValue = this.checkBoxShowValue.Checked;
            this.UpdateDesigner();
        }

        private void CheckBoxColorEach_CheckedChanged(object sender, EventArgs e)
        {
            this.map.ColorEach = this.checkBoxColorEach.Checked;
            this.UpdateControls();
            this.UpdateDesigner();
        }

        private void ButtonDataColumns_Click(object sender, EventArgs e)
        {
            using (var form = new StiMapTabDataSourceForm(this.designerForm, this.map))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                    this.UpdateDesigner();
            }
        }

        private void GridData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.ApplyData();
            this.UpdateDesigner();
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.panelSettings = new Stimulsoft.Controls.StiPanel();
            this.labelDataFrom = new Stimulsoft.Controls.StiLabel();
            this.comboBoxDataFrom = new System.Windows.Forms.ComboBox();
            this.labelMapType = new Stimulsoft.Controls.StiLabel();
            this.comboBoxMapType = new System.Windows.Forms.ComboBox();
            this.labelDisplayNameType = new Stimulsoft.Controls.StiLabel();
            this.comboBoxDisplayNameType = new System.Windows.Forms.ComboBox();
            this.checkBoxShowValue = new System.Windows.Forms.CheckBox();
            this.checkBoxColorEach = new System.Windows.Forms.CheckBox();
            this.buttonDataColumns = new System.Windows.Forms.Button();
            this.gridData = new System.Windows.Forms.DataGridView();
            this.columnKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnColor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelStyles = new Stimulsoft.Controls.StiPanel();
            this.panelSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSettings
            // 
            this.panelSettings.Controls.Add(this.labelDataFrom);
            this.panelSettings.Controls.Add(this.comboBoxDataFrom);
            this.panelSettings.Controls.Add(this.labelMapType);
            this.panelSettings.Controls.Add(this.comboBoxMapType);
            this.panelSettings.Controls.Add(this.labelDisplayNameType);
            this.panelSettings.Controls.Add(this.comboBoxDisplayNameType);
            this.panelSettings.Controls.Add(this.checkBoxShowValue);
            this.panelSettings.Controls.Add(this.checkBoxColorEach);
            this.panelSettings.Controls.Add(this.buttonDataColumns);
            this.panelSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(494, 130);
            this.panelSettings.TabIndex = 0;
            // 
            // labelDataFrom
            // 
            this.labelDataFrom.Location = new System.Drawing.Point(10, 12);
            this.labelDataFrom.Name = "labelDataFrom";
            this.labelDataFrom.Size = new System.Drawing.Size(140, 16);
            this.labelDataFrom.Text = "Data From";
            // 
            // comboBoxDataFrom
            // 
            this.comboBoxDataFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataFrom.Location = new System.Drawing.Point(155, 10);
            this.comboBoxDataFrom.Name = "comboBoxDataFrom";
            this.comboBoxDataFrom.Size = new System.Drawing.Size(180, 21);
            this.comboBoxDataFrom.TabIndex = 0;
            // 
            // labelMapType
            // 
            this.labelMapType.Location = new System.Drawing.Point(10, 40);
            this.labelMapType.Name = "labelMapType";
            this.labelMapType.Size = new System.Drawing.Size(140, 16);
            this.labelMapType.Text = "Map Type";
            // 
            // comboBoxMapType
            // 
            this.comboBoxMapType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMapType.Location = new System.Drawing.Point(155, 38);
            this.comboBoxMapType.Name = "comboBoxMapType";
            this.comboBoxMapType.Size = new System.Drawing.Size(180, 21);
            this.comboBoxMapType.TabIndex = 1;
            // 
            // labelDisplayNameType
            // 
            this.labelDisplayNameType.Location = new System.Drawing.Point(10, 68);
            this.labelDisplayNameType.Name = "labelDisplayNameType";
            this.labelDisplayNameType.Size = new System.Drawing.Size(140, 16);
            this.labelDisplayNameType.Text = "Display Name Type";
            // 
            // comboBoxDisplayNameType
            // 
            this.comboBoxDisplayNameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDisplayNameType.Location = new System.Drawing.Point(155, 66);
            this.comboBoxDisplayNameType.Name = "comboBoxDisplayNameType";
            this.comboBoxDisplayNameType.Size = new System.Drawing.Size(180, 21);
            this.comboBoxDisplayNameType.TabIndex = 2;
            // 
            // checkBoxShowValue
            // 
            this.checkBoxShowValue.Location = new System.Drawing.Point(345, 10);
            this.checkBoxShowValue.Name = "checkBoxShowValue";
            this.checkBoxShowValue.Size = new System.Drawing.Size(140, 20);
            this.checkBoxShowValue.TabIndex = 3;
            this.checkBoxShowValue.Text = "Show Value";
            // 
            // checkBoxColorEach
            // 
            this.checkBoxColorEach.Location = new System.Drawing.Point(345, 38);
            this.checkBoxColorEach.Name = "checkBoxColorEach";
            this.checkBoxColorEach.Size = new System.Drawing.Size(140, 20);
            this.checkBoxColorEach.TabIndex = 4;
            this.checkBoxColorEach.Text = "Color Each";
            // 
            // buttonDataColumns
            // 
            this.buttonDataColumns.Location = new System.Drawing.Point(155, 96);
            this.buttonDataColumns.Name = "buttonDataColumns";
            this.buttonDataColumns.Size = new System.Drawing.Size(180, 24);
            this.buttonDataColumns.TabIndex = 5;
            this.buttonDataColumns.Text = "Data Columns";
            this.buttonDataColumns.UseVisualStyleBackColor = true;
            // 
            // gridData
            // 
            this.gridData.AllowUserToAddRows = false;
            this.gridData.AllowUserToDeleteRows = false;
            this.gridData.BackgroundColor = System.Drawing.Color.White;
            this.gridData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnKey,
            this.columnName,
            this.columnValue,
            this.columnGroup,
            this.columnColor});
            this.gridData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridData.Name = "gridData";
            this.gridData.RowHeadersVisible = false;
            this.gridData.Size = new System.Drawing.Size(494, 222);
            this.gridData.TabIndex = 6;
            // 
            // columnKey
            // 
            this.columnKey.HeaderText = "Key";
            this.columnKey.Name = "columnKey";
            this.columnKey.ReadOnly = true;
            this.columnKey.Width = 80;
            // 
            // columnName
            // 
            this.columnName.HeaderText = "Name";
            this.columnName.Name = "columnName";
            this.columnName.Width = 140;
            // 
            // columnValue
            // 
            this.columnValue.HeaderText = "Value";
            this.columnValue.Name = "columnValue";
            this.columnValue.Width = 80;
            // 
            // columnGroup
            // 
            this.columnGroup.HeaderText = "Group";
            this.columnGroup.Name = "columnGroup";
            this.columnGroup.Width = 80;
            // 
            // columnColor
            // 
            this.columnColor.HeaderText = "Color";
            this.columnColor.Name = "columnColor";
            this.columnColor.Width = 80;
            // 
            // panelStyles
            // 
            this.panelStyles.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStyles.Name = "panelStyles";
            this.panelStyles.Size = new System.Drawing.Size(494, 150);
            this.panelStyles.TabIndex = 7;
            // 
            // StiMapTabChoroplethControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.gridData);
            this.Controls.Add(this.panelStyles);
            this.Controls.Add(this.panelSettings);
            this.Name = "StiMapTabChoroplethControl";
            this.Size = new System.Drawing.Size(494, 502);
            this.panelSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Controls
        private Stimulsoft.Controls.StiPanel panelSettings;
        private Stimulsoft.Controls.StiLabel labelDataFrom;
        public System.Windows.Forms.ComboBox comboBoxDataFrom;
        private Stimulsoft.Controls.StiLabel labelMapType;
        private System.Windows.Forms.ComboBox comboBoxMapType;
        private Stimulsoft.Controls.StiLabel labelDisplayNameType;
        private System.Windows.Forms.ComboBox comboBoxDisplayNameType;
        private System.Windows.Forms.CheckBox checkBoxShowValue;
        private System.Windows.Forms.CheckBox checkBoxColorEach;
        private System.Windows.Forms.Button buttonDataColumns;
        private System.Windows.Forms.DataGridView gridData;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnColor;
        private Stimulsoft.Controls.StiPanel panelStyles;
        private StiMapStylesControl stylesControl;
        #endregion

        public StiMapTabChoroplethControl(StiMapDesignerForm designerForm, StiMap map)
        {
            this.InitializeComponent();

            // In the forms designer there is no map: only the layout is shown.
            if (this.DesignMode) return;

            this.designerForm = designerForm;
            this.map = map;

            this.Localize();

            // The boxes take the map's settings before their handlers are attached, so reading them writes nothing back.
            this.comboBoxDataFrom.SelectedIndex = map.DataFrom == StiMapSource.DataColumns ? 0 : 1;
            this.comboBoxMapType.SelectedIndex = Math.Max(0, Array.IndexOf(MapTypes, map.MapType));
            this.comboBoxDisplayNameType.SelectedIndex = Math.Max(0, Array.IndexOf(DisplayNameTypes, map.DisplayNameType));
            this.checkBoxShowValue.Checked = map.ShowValue;
            this.checkBoxColorEach.Checked = map.ColorEach;
            this.UpdateData();
            this.UpdateControls();

            this.stylesControl = new StiMapStylesControl(designerForm, map) { Dock = DockStyle.Fill };
            this.panelStyles.Controls.Add(this.stylesControl);

            this.comboBoxDataFrom.SelectedIndexChanged += this.ComboBoxDataFrom_SelectedIndexChanged;
            this.comboBoxMapType.SelectedIndexChanged += this.ComboBoxMapType_SelectedIndexChanged;
            this.comboBoxDisplayNameType.SelectedIndexChanged += this.ComboBoxDisplayNameType_SelectedIndexChanged;
            this.checkBoxShowValue.CheckedChanged += this.CheckBoxShowValue_CheckedChanged;
            this.checkBoxColorEach.CheckedChanged += this.CheckBoxColorEach_CheckedChanged;
            this.buttonDataColumns.Click += this.ButtonDataColumns_Click;
            this.gridData.CellValueChanged += this.GridData_CellValueChanged;
        }
    }
}
