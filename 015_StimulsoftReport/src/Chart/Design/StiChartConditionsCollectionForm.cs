/*
 * A dialog that edits a chart conditions collection in place. On construction it reads each
 * condition, turns its enum values into localized strings and adds one zone control per condition
 * to the zone container. The toolbar buttons either add a zone with default settings or remove the
 * focused zone, and neither touches the collection. Only OK writes back: it clears the collection
 * and rebuilds it from the zones in container order, matching the combo box texts against the
 * localized strings and the filter helper conversions. DateTime values are parsed and formatted
 * under the en-US culture in both directions, so stored text stays independent of the user's
 * culture.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Controls;

using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart.Design
{
    public class StiChartConditionsCollectionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caller's collection itself, not a copy; AddFilters clears and refills this object,
        /// so OK changes what the caller holds.
        /// </summary>
        private StiChartConditionsCollection filters;
        public StiToolBar tbTool;
        private StiToolButton tbRemoveFilter;
        private StiToolButton tbAddFilter;
        private System.Windows.Forms.ImageList ilButtons;
        private System.Windows.Forms.ToolTip toolTip1;
        private StiZoneContainerControl zcFilters;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first because Localize and Build set text on, and add zones
        /// to, controls it creates; filters is assigned before Build because Build iterates it.
        /// </summary>
        public StiChartConditionsCollectionForm(StiChartConditionsCollection filters)
        {
            this.InitializeComponent();
            this.filters = filters;

            // In the designer the localization lookups and icon loading are skipped, and the
            // designer texts set in InitializeComponent remain.
            if (!this.DesignMode)
            {
                this.Localize();
            }

            this.Build();

            if (!this.DesignMode) this.Icon = StiAppIcons.GetDesignerIcon();
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "ChartConditionsCollectionForm");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.tbAddFilter.Text = StiLocalization.Get("Chart", "AddCondition");
            this.tbRemoveFilter.Text = StiLocalization.Get("Chart", "RemoveCondition");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiChartConditionsCollectionForm));
			this.tbTool = new Stimulsoft.Controls.StiToolBar();
			this.tbRemoveFilter = new Stimulsoft.Controls.StiToolButton();
			this.ilButtons = new System.Windows.Forms.ImageList(this.components);
			this.tbAddFilter = new Stimulsoft.Controls.StiToolButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.zcFilters = new Stimulsoft.Report.Design.Controls.StiZoneContainerControl();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.tbTool.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbTool
			// 
			this.tbTool.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.tbRemoveFilter,
																				 this.tbAddFilter});
			this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbTool.DockPadding.Bottom = 3;
			this.tbTool.DockPadding.Left = 12;
			this.tbTool.DockPadding.Right = 3;
			this.tbTool.DockPadding.Top = 3;
			this.tbTool.Name = "tbTool";
			this.tbTool.Size = new System.Drawing.Size(640, 28);
			this.tbTool.TabIndex = 56;
			this.tbTool.Text = "stiToolBar1";
			// 
			// tbRemoveFilter
			// 
			this.tbRemoveFilter.AutoSize = true;
			this.tbRemoveFilter.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbRemoveFilter.Draw3DButton = false;
			this.tbRemoveFilter.DropDownMenu = null;
			this.tbRemoveFilter.HotDragDrop = false;
			this.tbRemoveFilter.Image = ((System.Drawing.Image)(resources.GetObject("tbRemoveFilter.Image")));
			this.tbRemoveFilter.ImageIndex = 1;
			this.tbRemoveFilter.ImageList = this.ilButtons;
			this.tbRemoveFilter.Location = new System.Drawing.Point(112, 3);
			this.tbRemoveFilter.Name = "tbRemoveFilter";
			this.tbRemoveFilter.Size = new System.Drawing.Size(113, 22);
			this.tbRemoveFilter.TabIndex = 1;
			this.tbRemoveFilter.Text = "Delete Condition";
			this.tbRemoveFilter.Click += new System.EventHandler(this.tbRemoveFilter_Click);
			// 
			// ilButtons
			// 
			this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
			this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
			this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// tbAddFilter
			// 
			this.tbAddFilter.AutoSize = true;
			this.tbAddFilter.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbAddFilter.Draw3DButton = false;
			this.tbAddFilter.DropDownMenu = null;
			this.tbAddFilter.HotDragDrop = false;
			this.tbAddFilter.Image = ((System.Drawing.Image)(resources.GetObject("tbAddFilter.Image")));
			this.tbAddFilter.ImageIndex = 0;
			this.tbAddFilter.ImageList = this.ilButtons;
			this.tbAddFilter.Location = new System.Drawing.Point(12, 3);
			this.tbAddFilter.Name = "tbAddFilter";
			this.tbAddFilter.Size = new System.Drawing.Size(100, 22);
			this.tbAddFilter.TabIndex = 0;
			this.tbAddFilter.Text = "Add Condition";
			this.tbAddFilter.Click += new System.EventHandler(this.tbAddFilter_Click);
			// 
			// zcFilters
			// 
			this.zcFilters.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.zcFilters.AutoScroll = true;
			this.zcFilters.DockPadding.All = 2;
			this.zcFilters.Location = new System.Drawing.Point(4, 32);
			this.zcFilters.Name = "zcFilters";
			this.zcFilters.Size = new System.Drawing.Size(632, 296);
			this.zcFilters.TabIndex = 61;
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(552, 336);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 63;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btOk
			// 
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOk.Location = new System.Drawing.Point(472, 336);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 62;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// StiChartConditionsCollectionForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(640, 366);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btCancel,
																		  this.btOk,
																		  this.zcFilters,
																		  this.tbTool});
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(648, 0);
			this.Name = "StiChartConditionsCollectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Filters";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiChartFiltersCollectionForm_KeyDown);
			this.tbTool.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        /// <summary>
        /// A new condition starts as white, applied to the value, EqualTo, String type, with an
        /// empty value.
        /// </summary>
        private void AddLevel()
        {
            AddLevel(
                Color.White,
                StiLocalization.Get("PropertyEnum", "StiFilterItemValue"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"),
                string.Empty);
        }

        /// <summary>
        /// The combo box texts are set from the given strings, so they must equal the localized
        /// item texts for AddFilters to map them back to enum values.
        /// </summary>
        private void AddLevel(Color color, string item, string condition, string dataType, string value)
        {
            StiChartConditionZoneControl zone = new StiChartConditionZoneControl();
            zone.colorBoxColor.SelectedColor = color;

            zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));
            zone.cbItem.Text = item;

            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            zone.cbCondition.Text = condition;

            zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            zone.cbDataType.Text = dataType;

            // Parsing under en-US matches the format AddFilters writes; a value that fails to
            // parse is ignored and the date picker keeps its current value, and the previous
            // culture is restored in every case.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                CultureInfo prevCulture = Application.CurrentCulture;
                try
                {
                    Application.CurrentCulture = new CultureInfo("en-US", false);
                    zone.dtpValue.Value = DateTime.Parse(value);
                }
                catch { }
                finally { Application.CurrentCulture = prevCulture; }
            }
            else zone.tbValue.Text = value;

            zone.Width = 1;
            zcFilters.Controls.Add(zone);
        }

        /// <summary>
        /// Adds one zone per condition in collection order, so the zones appear in the same order
        /// the conditions are stored.
        /// </summary>
        private void Build()
        {
            foreach (StiChartCondition condition in this.filters)
            {
                string item = null;
                string dataType = null;
                string sCondition = null;
                string value = condition.Value;

                // An Item that is neither Value nor Argument leaves item null, and the zone's item
                // combo gets a null text.
                switch (condition.Item)
                {
                    case StiFilterItem.Value:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;
                    case StiFilterItem.Argument:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemArgument");
                        break;
                }

                sCondition = StiFilterHelper.ConvertConditionToString(condition.Condition);
                dataType = StiFilterHelper.ConvertDataTypeToString(condition.DataType);
                AddLevel(condition.Color, item, sCondition, dataType, value);
            }
        }

        /// <summary>
        /// Converts every zone back into a StiChartCondition; the parameters come from the combo
        /// texts, the color box and either the date picker or the text box.
        /// </summary>
        private void AddFilters()
        {
            // Clearing first means the collection ends up holding exactly the zones still present,
            // so a zone removed in the dialog drops its condition here.
            this.filters.Clear();

            // Add to filters data
            foreach (StiChartConditionZoneControl zone in zcFilters.Controls)
            {
                // If the item text matches neither localized string, the item falls back to
                // Argument.
                StiFilterItem item = StiFilterItem.Argument;
                StiFilterDataType dataType = StiFilterDataType.String;
                StiFilterCondition condition = StiFilterCondition.EqualTo;
                if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue")) item = StiFilterItem.Value;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument")) item = StiFilterItem.Argument;

                condition = StiFilterHelper.ConvertStringToCondition(zone.cbCondition.Text);
                dataType = StiFilterHelper.ConvertStringToDataType(zone.cbDataType.Text);

                string value = null;
                // Under en-US the short date pattern is M/d/yyyy, which the DateTime.Parse call in
                // AddLevel reads back under the same culture.
                if (dataType == StiFilterDataType.DateTime)
                {
                    CultureInfo prevCulture = Application.CurrentCulture;
                    try
                    {
                        Application.CurrentCulture = new CultureInfo("en-US", false);
                        value = zone.dtpValue.Value.ToShortDateString();
                    }
                    finally { Application.CurrentCulture = prevCulture; }
                }
                else value = zone.tbValue.Text;

                // The conditions are added in the order of zcFilters.Controls, which is the order
                // the zones were added minus any removed ones.
                this.filters.Add(new StiChartCondition(zone.colorBoxColor.SelectedColor, item, dataType, condition, value));
            }
        }

        private void tbAddFilter_Click(object sender, System.EventArgs e)
        {
            AddLevel();
        }

        /// <summary>
        /// Removes only the focused zone from the container; the collection is updated only when OK
        /// is pressed.
        /// </summary>
        private void tbRemoveFilter_Click(object sender, System.EventArgs e)
        {
            zcFilters.RemoveFocused();
        }

        private void StiChartFiltersCollectionForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
            }
        }

        /// <summary>
        /// btCancel is also the form's CancelButton with DialogResult Cancel, so closing here
        /// leaves the collection exactly as it was passed in.
        /// </summary>
        private void btCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// AddFilters must run before Close so the collection is rebuilt from the zones while the
        /// controls still exist.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e)
        {
            AddFilters();
            this.Close();
        }
    }
}
