/*
 * Edits a chart series' filter collection as a list of row controls, one row per filter, each row
 * holding item, condition, data type and value fields. Init stores the series, its chart's report
 * and the collection, then builds one row per existing filter; the Add and Remove buttons change
 * only the rows. The collection is rewritten only when AddFilters is called, which clears it and
 * creates a filter from each row in panel order, so AddFilters must run before Clean empties the
 * panel. The combo boxes hold localized texts, and these texts are the key for converting back to
 * enum values; date values round-trip as en-US short date strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using Stimulsoft.Controls;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Chart.Editor
{
    [ToolboxItem(false)]
    public class StiCloudChartFiltersCollectionControl : UserControl
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private StiToolBar toolBar;
        private StiToolButton buttonRemove;
        private StiToolButton buttonAdd;
        /// <summary>
        /// The collection being edited; Build reads it and AddFilters overwrites it.
        /// </summary>
        private StiChartFiltersCollection filters;
        /// <summary>
        /// Report of the series' chart, handed to every row control.
        /// </summary>
        private StiReport report;
        private StiGroupLine headerPanel;
        /// <summary>
        /// Public. This class sets And as checked at creation and does not read either button
        /// afterwards.
        /// </summary>
        public RadioButton radioButtonOr;
        public RadioButton radioButtonAnd;
        /// <summary>
        /// The series type decides which item choices each row offers.
        /// </summary>
        private StiSeries series;
        private Report.Design.Controls.StiZoneContainerControl panelFilters;
        #endregion

        public StiCloudChartFiltersCollectionControl()
        {
            this.InitializeComponent();

            // In the designer, localization and images are skipped, which leaves the designer
            // defaults in place.
            if (DesignMode) return;

            this.Localize();
            this.DoScaling();
        }

        #region Methods
        private void Localize()
        {
            this.buttonAdd.Text = StiLocalization.Get("Chart", "AddFilter");
            this.buttonRemove.Text = StiLocalization.Get("Chart", "RemoveFilter");
            this.radioButtonAnd.Text = StiLocalization.Get("Report", "FilterAnd");
            this.radioButtonOr.Text = StiLocalization.Get("Report", "FilterOr");
        }

        private void DoScaling()
        {
            // Replaces the resource images that InitializeComponent assigned.
            this.buttonAdd.Image = StiReportDesignImages.Actions.NewFilter(Base.StiImageSize.Small, true);
            this.buttonRemove.Image = StiReportDesignImages.Actions.Remove(Base.StiImageSize.Small, true);
        }

        /// <summary>
        /// Must run before AddFilters, which dereferences the filters field. Build does not clear
        /// the panel, so calling Init a second time without Clean duplicates the rows.
        /// </summary>
        internal void Init(StiChartFiltersCollection filters, StiSeries series)
        {
            this.series = series;
            // Casts series.Chart to StiChart; a series whose chart is of another type throws here.
            this.report = ((StiChart)series.Chart).Report;
            this.filters = filters;

            this.Build();
        }

        /// <summary>
        /// Removes only the rows and leaves the filters collection untouched.
        /// </summary>
        internal void Clean()
        {
            this.panelFilters.Controls.Clear();
        }

        /// <summary>
        /// Defaults for a new row: Argument, equal to, string, and an empty value.
        /// </summary>
        private void AddLevel()
        {
            this.AddLevel(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"),
                string.Empty);
        }

        /// <summary>
        /// Builds one row control and appends it at the end of the panel.
        /// </summary>
        private void AddLevel(string item, string condition, string dataType, string value)
        {
            var levelCtrl = new StiChartFilterZoneControl(report);

            // Financial series offer the four price items instead of Value; range series add
            // ValueEnd after Value. Expression and Argument are offered for every series.
            if (this.series is IStiFinancialSeries)
            {
                levelCtrl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"));
                levelCtrl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"));
                levelCtrl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"));
                levelCtrl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"));
            }
            else
            {
                levelCtrl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
                if (this.series is IStiRangeSeries)
                    levelCtrl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"));
            }

            levelCtrl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            levelCtrl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));

            levelCtrl.cbItem.Text = item;

            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            levelCtrl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            levelCtrl.cbCondition.Text = condition;

            levelCtrl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            levelCtrl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            levelCtrl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            levelCtrl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            levelCtrl.cbDataType.Text = dataType;

            // The data type text picks the value editor: the date picker for DateTime, and the
            // text box for every other type.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                DateTime t;
                // An empty or malformed stored date shows as the current date: the MinValue that
                // a failed TryParse gives lies below the date picker's minimum.
                if (!DateTime.TryParse(value,
                    new CultureInfo("en-US", false), DateTimeStyles.None, out t))
                    t = DateTime.Now;

                levelCtrl.dtpValue.Value = t;
            }
            else levelCtrl.tbValue.Text = value;

            levelCtrl.Width = 1;
            this.panelFilters.Controls.Add(levelCtrl);
        }

        private void Build()
        {
            // Rows follow the collection order. Each filter's enum values are turned into the same
            // localized texts that AddFilters matches on.
            foreach (StiChartFilter filter in filters)
            {
                string strItem = null;
                string strDataType = null;
                string strCondition = null;
                string strValue = filter.Value;

                // An item not named in the switch leaves strItem null.
                switch (filter.Item)
                {
                    case StiFilterItem.Value: strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemValue"); break;
                    case StiFilterItem.ValueEnd: strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"); break;
                    case StiFilterItem.Argument: strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"); break;
                    case StiFilterItem.Expression: strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"); break;
                    case StiFilterItem.ValueOpen: strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"); break;
                    case StiFilterItem.ValueClose: strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"); break;
                    case StiFilterItem.ValueLow: strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"); break;
                    case StiFilterItem.ValueHigh: strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"); break;
                }

                strCondition = StiFilterHelper.ConvertConditionToString(filter.Condition);
                strDataType =StiFilterHelper.ConvertDataTypeToString(filter.DataType);
                this.AddLevel(strItem, strCondition, strDataType, strValue);
            }
        }      
        #endregion

        #region Methods.Events
        private void buttonAddClick(object sender, EventArgs e)
        {
            AddLevel();
        }

        /// <summary>
        /// Removes the focused row only; the collection changes only when AddFilters runs.
        /// </summary>
        private void buttonRemoveClick(object sender, EventArgs e)
        {
           panelFilters.RemoveFocused();
        }

        /// <summary>
        /// Rebuilds the collection from the rows: it is cleared first, then one filter is added per
        /// row in panel order. Every panel child is cast to StiChartFilterZoneControl. With no
        /// rows, the collection ends up empty.
        /// </summary>
        internal void AddFilters()
        {
            filters.Clear();

            foreach (StiChartFilterZoneControl levelCtrl in this.panelFilters.Controls)
            {
                // Item text that matches none of the localized names below keeps this default and
                // becomes Argument.
                StiFilterItem item = StiFilterItem.Argument;
                StiFilterDataType type = StiFilterDataType.String;
                StiFilterCondition condition = StiFilterCondition.EqualTo;
                string val;

                if (levelCtrl.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
                {
                    item = StiFilterItem.Value;
                }
                else if (levelCtrl.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"))
                {
                    item = StiFilterItem.ValueEnd;
                }
                else if (levelCtrl.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"))
                {
                    item = StiFilterItem.Argument;
                }
                else if (levelCtrl.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
                {
                    item = StiFilterItem.Expression;
                }
                else if (levelCtrl.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"))
                {
                    item = StiFilterItem.ValueOpen;
                }
                else if (levelCtrl.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"))
                {
                    item = StiFilterItem.ValueClose;
                }
                else if (levelCtrl.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"))
                {
                    item = StiFilterItem.ValueLow;
                }
                else if (levelCtrl.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"))
                {
                    item = StiFilterItem.ValueHigh;
                }
                // Condition and data type go back through StiFilterHelper, the inverse of the
                // converters used in Build.
                condition = StiFilterHelper.ConvertStringToCondition(levelCtrl.cbCondition.Text);
                type = StiFilterHelper.ConvertStringToDataType(levelCtrl.cbDataType.Text);

                // Dates are written as en-US short dates, in month/day/year order, so the en-US
                // parse in AddLevel reads them back the same way regardless of the user's culture.
                if (type == StiFilterDataType.DateTime)
                {
                    // The culture is swapped only for the formatting call, and the finally block
                    // restores the saved culture even if reading the picker throws.
                    var ci = Thread.CurrentThread.CurrentCulture;

                    try
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                        val = levelCtrl.dtpValue.Value.ToShortDateString();
                    }

                    finally
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                    }
                }
                else val = levelCtrl.tbValue.Text;

                // The value is stored as text whatever its data type.
                filters.Add(new StiChartFilter(item, type, condition, val));
            }
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Code
        /// <summary>
        /// Designer layout: toolBar and headerPanel dock to the top in that order, 28 and 38 pixels
        /// tall, and panelFilters is anchored below them at y 69. The button texts and images set
        /// here are replaced by Localize and DoScaling outside design mode.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiCloudChartFiltersCollectionControl));
            this.toolBar = new Stimulsoft.Controls.StiToolBar();
            this.buttonRemove = new Stimulsoft.Controls.StiToolButton();
            this.buttonAdd = new Stimulsoft.Controls.StiToolButton();
            this.headerPanel = new Stimulsoft.Controls.StiGroupLine();
            this.radioButtonOr = new System.Windows.Forms.RadioButton();
            this.radioButtonAnd = new System.Windows.Forms.RadioButton();
            this.panelFilters = new Stimulsoft.Report.Design.Controls.StiZoneContainerControl();
            this.toolBar.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Controls.Add(this.buttonRemove);
            this.toolBar.Controls.Add(this.buttonAdd);
            this.toolBar.ControlStyle = Stimulsoft.Controls.StiControlStyle.VS2012;
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.LineStyle = Stimulsoft.Controls.StiToolBar.StiToolBarLineStyle.Dot;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Padding = new System.Windows.Forms.Padding(6, 3, 3, 4);
            this.toolBar.Size = new System.Drawing.Size(500, 28);
            this.toolBar.TabIndex = 57;
            this.toolBar.Text = "stiToolBar1";
            // 
            // buttonRemove
            // 
            this.buttonRemove.AutoSize = true;
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRemove.Draw3DButton = false;
            this.buttonRemove.DropDownMenu = null;
            this.buttonRemove.HotDragDrop = false;
            this.buttonRemove.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemove.Image")));
            this.buttonRemove.Location = new System.Drawing.Point(84, 3);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(90, 21);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "Delete Filter";
            this.buttonRemove.UseVisualStyleBackColor = false;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemoveClick);
            // 
            // buttonAdd
            // 
            this.buttonAdd.AutoSize = true;
            this.buttonAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAdd.Draw3DButton = false;
            this.buttonAdd.DropDownMenu = null;
            this.buttonAdd.HotDragDrop = false;
            this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
            this.buttonAdd.Location = new System.Drawing.Point(6, 3);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(78, 21);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add Filter";
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAddClick);
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.Color.White;
            this.headerPanel.Controls.Add(this.radioButtonOr);
            this.headerPanel.Controls.Add(this.radioButtonAnd);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.headerPanel.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.headerPanel.Location = new System.Drawing.Point(0, 28);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(500, 38);
            this.headerPanel.TabIndex = 66;
            // 
            // radioButtonOr
            // 
            this.radioButtonOr.Location = new System.Drawing.Point(78, 7);
            this.radioButtonOr.Name = "radioButtonOr";
            this.radioButtonOr.Size = new System.Drawing.Size(64, 24);
            this.radioButtonOr.TabIndex = 1;
            this.radioButtonOr.Text = "Or";
            // 
            // radioButtonAnd
            // 
            this.radioButtonAnd.Checked = true;
            this.radioButtonAnd.Location = new System.Drawing.Point(14, 7);
            this.radioButtonAnd.Name = "radioButtonAnd";
            this.radioButtonAnd.Size = new System.Drawing.Size(64, 24);
            this.radioButtonAnd.TabIndex = 0;
            this.radioButtonAnd.TabStop = true;
            this.radioButtonAnd.Text = "And";
            // 
            // panelFilters
            // 
            this.panelFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFilters.AutoScroll = true;
            this.panelFilters.BackColor = System.Drawing.Color.White;
            this.panelFilters.Location = new System.Drawing.Point(3, 69);
            this.panelFilters.Name = "panelFilters";
            this.panelFilters.Padding = new System.Windows.Forms.Padding(2);
            this.panelFilters.ShowBorder = false;
            this.panelFilters.Size = new System.Drawing.Size(494, 328);
            this.panelFilters.TabIndex = 67;
            // 
            // StiCloudChartFiltersCollectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelFilters);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.toolBar);
            this.Name = "StiCloudChartFiltersCollectionControl";
            this.Size = new System.Drawing.Size(500, 400);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.headerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
