/*
 * Lets the user edit a chart series' filter collection as a list of rows, each with an item, a
 * condition, a data type and a value. The constructor stores the series, its report and the
 * collection, localizes the texts, and calls Build, which turns each existing filter into a row
 * through AddLevel. Rows can be added or removed freely, and the collection is only rewritten when
 * Ok runs AddFilters. Cancel and Escape close without touching it. Combo selections are localized
 * strings, so they are converted back to enum values by comparing them with the same
 * StiLocalization texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;

using Stimulsoft.Report.Chart;

using Stimulsoft.Base;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart.Design
{
	public class StiChartFiltersCollectionForm : System.Windows.Forms.Form
	{
		#region Fields
        /// <summary>
        /// Caller-owned collection that this form edits in place. It is cleared and refilled only
        /// by AddFilters.
        /// </summary>
        private StiChartFiltersCollection filters;
		public Stimulsoft.Controls.StiToolBar tbTool;
		private Stimulsoft.Controls.StiToolButton tbRemoveFilter;
		private Stimulsoft.Controls.StiToolButton tbAddFilter;
        private StiReport report;
		private System.Windows.Forms.ImageList ilButtons;
		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Controls.StiGroupBox gbOrientation;
		public System.Windows.Forms.RadioButton rbOr;
		public System.Windows.Forms.RadioButton rbAnd;
		private System.Windows.Forms.Panel panel1;
		private Stimulsoft.Report.Design.Controls.StiZoneContainerControl zcFilters;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Series whose interfaces decide which item choices each row offers.
        /// </summary>
        private StiSeries series;
		#endregion

		#region Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiChartFiltersCollectionForm));
            this.tbTool = new Stimulsoft.Controls.StiToolBar();
            this.tbRemoveFilter = new Stimulsoft.Controls.StiToolButton();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.tbAddFilter = new Stimulsoft.Controls.StiToolButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbOrientation = new Stimulsoft.Controls.StiGroupBox();
            this.rbOr = new System.Windows.Forms.RadioButton();
            this.rbAnd = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.zcFilters = new Stimulsoft.Report.Design.Controls.StiZoneContainerControl();
            this.tbTool.SuspendLayout();
            this.gbOrientation.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbTool
            // 
            this.tbTool.Controls.Add(this.tbRemoveFilter);
            this.tbTool.Controls.Add(this.tbAddFilter);
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.Location = new System.Drawing.Point(0, 0);
            this.tbTool.Name = "tbTool";
            this.tbTool.Padding = new System.Windows.Forms.Padding(12, 3, 3, 3);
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
            this.tbRemoveFilter.ImageIndex = 1;
            this.tbRemoveFilter.ImageList = this.ilButtons;
            this.tbRemoveFilter.Location = new System.Drawing.Point(90, 3);
            this.tbRemoveFilter.Name = "tbRemoveFilter";
            this.tbRemoveFilter.Size = new System.Drawing.Size(90, 22);
            this.tbRemoveFilter.TabIndex = 1;
            this.tbRemoveFilter.Text = "Delete Filter";
            this.tbRemoveFilter.UseVisualStyleBackColor = false;
            this.tbRemoveFilter.Click += new System.EventHandler(this.tbRemoveFilter_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            this.ilButtons.Images.SetKeyName(0, "");
            this.ilButtons.Images.SetKeyName(1, "");
            // 
            // tbAddFilter
            // 
            this.tbAddFilter.AutoSize = true;
            this.tbAddFilter.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbAddFilter.Draw3DButton = false;
            this.tbAddFilter.DropDownMenu = null;
            this.tbAddFilter.HotDragDrop = false;
            this.tbAddFilter.ImageIndex = 0;
            this.tbAddFilter.ImageList = this.ilButtons;
            this.tbAddFilter.Location = new System.Drawing.Point(12, 3);
            this.tbAddFilter.Name = "tbAddFilter";
            this.tbAddFilter.Size = new System.Drawing.Size(78, 22);
            this.tbAddFilter.TabIndex = 0;
            this.tbAddFilter.Text = "Add Filter";
            this.tbAddFilter.UseVisualStyleBackColor = false;
            this.tbAddFilter.Click += new System.EventHandler(this.tbAddFilter_Click);
            // 
            // gbOrientation
            // 
            this.gbOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbOrientation.Controls.Add(this.rbOr);
            this.gbOrientation.Controls.Add(this.rbAnd);
            this.gbOrientation.Location = new System.Drawing.Point(4, 4);
            this.gbOrientation.Name = "gbOrientation";
            this.gbOrientation.ResHeight = 0;
            this.gbOrientation.Size = new System.Drawing.Size(632, 36);
            this.gbOrientation.TabIndex = 59;
            this.gbOrientation.TabStop = false;
            // 
            // rbOr
            // 
            this.rbOr.Location = new System.Drawing.Point(72, 8);
            this.rbOr.Name = "rbOr";
            this.rbOr.Size = new System.Drawing.Size(64, 24);
            this.rbOr.TabIndex = 1;
            this.rbOr.Text = "Or";
            // 
            // rbAnd
            // 
            this.rbAnd.Checked = true;
            this.rbAnd.Location = new System.Drawing.Point(8, 8);
            this.rbAnd.Name = "rbAnd";
            this.rbAnd.Size = new System.Drawing.Size(64, 24);
            this.rbAnd.TabIndex = 0;
            this.rbAnd.TabStop = true;
            this.rbAnd.Text = "And";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbOrientation);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(640, 44);
            this.panel1.TabIndex = 60;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(552, 336);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 63;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(472, 336);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 62;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // zcFilters
            // 
            this.zcFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zcFilters.AutoScroll = true;
            this.zcFilters.Location = new System.Drawing.Point(4, 76);
            this.zcFilters.Name = "zcFilters";
            this.zcFilters.Padding = new System.Windows.Forms.Padding(2);
            this.zcFilters.Size = new System.Drawing.Size(632, 256);
            this.zcFilters.TabIndex = 61;
            // 
            // StiChartFiltersCollectionForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(640, 366);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.zcFilters);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbTool);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(540, 0);
            this.Name = "StiChartFiltersCollectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Filters";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ThisHelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ThisFormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ThisKeyDown);
            this.tbTool.ResumeLayout(false);
            this.tbTool.PerformLayout();
            this.gbOrientation.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Replaces the fixed English texts set by InitializeComponent. The constructor calls it
		/// before Build.
		/// </summary>
		private void Localize()
		{
			this.Text = StiLocalization.Get("Chart", "ChartFiltersCollectionForm");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
			this.tbAddFilter.Text = StiLocalization.Get("Chart", "AddFilter");
			this.tbRemoveFilter.Text = StiLocalization.Get("Chart", "RemoveFilter");
			this.rbAnd.Text = StiLocalization.Get("Report", "FilterAnd");
			this.rbOr.Text = StiLocalization.Get("Report", "FilterOr");
		}

		/// <summary>
		/// Default new row: Argument, EqualTo, String and an empty value.
		/// </summary>
		private void AddLevel()
		{
			AddLevel(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"), StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);
		}

		/// <summary>
		/// Builds one filter row and appends it to the zone container. Selections are set through
		/// Text, so the strings passed in must equal the localized entries for AddFilters to map
		/// them back.
		/// </summary>
		private void AddLevel(string item, string condition, string dataType, string value)
		{
			StiChartFilterZoneControl zone = new StiChartFilterZoneControl(this.report);

            // Financial series offer Open, Close, Low and High instead of Value and Expression.
            // Range series also get ValueEnd. Argument is appended last for every series type.
            if (series is IStiFinancialSeries)
            {
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"));
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"));
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"));
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"));
            }
            else
            {
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
                if (series is IStiRangeSeries)
                    zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"));

                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            }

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

			// Date values are parsed under en-US, which matches the en-US short-date text that
			// AddFilters writes, so a stored date reads back the same on any machine culture.
			if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime")) 
			{
				CultureInfo currentCulture = Application.CurrentCulture;

				// A value that fails to parse is ignored, and the date picker keeps its initial
				// value.
				try
				{
					Application.CurrentCulture = new CultureInfo("en-US", false);
					zone.dtpValue.Value = DateTime.Parse(value);
				}
				catch
				{
				}


				// Restores the caller's culture whether the parse succeeded or threw, because the
				// catch swallows every exception.
				Application.CurrentCulture = currentCulture;
			}
			else zone.tbValue.Text = value;
            
			zone.Width = 1;
			zcFilters.Controls.Add(zone);
		}

		/// <summary>
		/// Converts every stored filter to display strings, in collection order, so rows appear in
		/// the same order they will be written back. An item value with no matching case leaves
		/// item null.
		/// </summary>
		private void Build()
		{
			foreach (StiChartFilter filter in filters)
			{
				string item = null;
				string dataType = null;
				string condition = null;
				string value = filter.Value;

				switch (filter.Item)
				{
					case Stimulsoft.Report.Components.StiFilterItem.Value:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
						break;

					case Stimulsoft.Report.Components.StiFilterItem.ValueEnd:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd");
						break;

					case Stimulsoft.Report.Components.StiFilterItem.Argument:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemArgument");
						break;

                    case Stimulsoft.Report.Components.StiFilterItem.Expression:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
						break;

                    case Stimulsoft.Report.Components.StiFilterItem.ValueOpen:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen");
                        break;

                    case Stimulsoft.Report.Components.StiFilterItem.ValueClose:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose");
                        break;

                    case Stimulsoft.Report.Components.StiFilterItem.ValueLow:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow");
                        break;

                    case Stimulsoft.Report.Components.StiFilterItem.ValueHigh:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh");
                        break;
				}
								
				// The helper gives the localized text for the condition and data type, which
				// AddLevel then places into the combos.
				condition = StiFilterHelper.ConvertConditionToString(filter.Condition);
				dataType = StiFilterHelper.ConvertDataTypeToString(filter.DataType);				
				AddLevel(item, condition, dataType, value);
			}
		}

		/// <summary>
		/// Discards the old filters and rebuilds the collection from the rows in control order.
		/// Removed rows therefore vanish, and edited rows replace their originals.
		/// </summary>
		private void AddFilters()
		{
			filters.Clear();

			// The cast in foreach requires that the container holds only zone controls; any other
			// control would throw InvalidCastException.
			foreach (StiChartFilterZoneControl zone in zcFilters.Controls)
			{
				StiFilterItem item = StiFilterItem.Argument;
				StiFilterDataType type = StiFilterDataType.String;
				StiFilterCondition condition = StiFilterCondition.EqualTo;

				// Text that matches no localized item keeps the Argument default.
				if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue")) item = StiFilterItem.Value;
				else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd")) item = StiFilterItem.ValueEnd;
				else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument")) item = StiFilterItem.Argument;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression")) item = StiFilterItem.Expression;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen")) item = StiFilterItem.ValueOpen;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose")) item = StiFilterItem.ValueClose;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow")) item = StiFilterItem.ValueLow;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh")) item = StiFilterItem.ValueHigh;

				condition = StiFilterHelper.ConvertStringToCondition(zone.cbCondition.Text);
				type = StiFilterHelper.ConvertStringToDataType(zone.cbDataType.Text);

				string value = null;
				// DateTime rows read the picker rather than the text box. The result is formatted
				// under en-US, and the finally block restores the culture even if formatting
				// throws.
				if (type == StiFilterDataType.DateTime)
				{
					CultureInfo currentCulture = Application.CurrentCulture;
					try
					{
						Application.CurrentCulture = new CultureInfo("en-US", false);
						value = zone.dtpValue.Value.ToShortDateString();
					}
					finally
					{
						Application.CurrentCulture = currentCulture;
					}
				}
				else value = zone.tbValue.Text;
				
				// A DateTime filter stores a short-date string such as month/day/year, and other
				// types store the raw text box content.
				filters.Add(new StiChartFilter(item, type, condition, value));
			}
		}

		private void tbAddFilter_Click(object sender, System.EventArgs e)
		{
			this.AddLevel();
		}

		/// <summary>
		/// Only removes the row from the container; the collection changes when Ok rebuilds it.
		/// </summary>
		private void tbRemoveFilter_Click(object sender, System.EventArgs e)
		{
			this.zcFilters.RemoveFocused();
		}

		/// <summary>
		/// KeyPreview lets the form see Escape before child controls. Closing here skips
		/// AddFilters, so edits are discarded like Cancel.
		/// </summary>
		private void ThisKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Writes the rows back before closing. This is the only path that changes the collection.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			this.AddFilters();
			this.Close();
		}

		/// <summary>
		/// Runs on every close path. It reloads the settings store, records this form's state into
		/// it and saves it.
		/// </summary>
		private void ThisFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
		}

        private void ThisHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Help.StiHelpProvider.ShowHelpViewer("user-manual/report_internals_charts_series_filters.htm");
        }

		#endregion
		
		#region Constructors
		/// <summary>
		/// The caller supplies the collection to edit and the series whose type shapes the item
		/// choices.
		/// </summary>
		public StiChartFiltersCollectionForm(StiChartFiltersCollection filters, StiSeries series)
		{
			InitializeComponent();

			// In the designer, setup stops after the controls are built, so series and filters are
			// never touched there.
			if (this.DesignMode) return;
            
            #region Help
            if (StiOptions.Appearance.ShowFormsHelp)
            {
                this.HelpButton = true;
            }
            #endregion

            this.series = series;
			// Requires series.Chart to be a StiChart; any other type makes the cast throw.
			this.report = ((StiChart)series.Chart).Report;
			this.filters = filters;
			this.Localize();
			this.Build();
			this.Icon = StiAppIcons.GetDesignerIcon();

            // Restores previously saved form state after the rows exist.
            StiSettings.Load();
            StiFormSettings.Load(this);
		}
		#endregion
	}
}
