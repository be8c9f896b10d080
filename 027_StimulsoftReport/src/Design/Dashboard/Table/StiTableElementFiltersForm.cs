/*
 * Edits the filter rules of one table column inside a rule list that the caller owns and that this
 * dialog changes in place. The main constructor turns each rule that matches the column (by key,
 * or by path when the key is null) into a row control in zoneFilters. The Add Filter button adds
 * more rows. Pressing OK runs WriteColumnFilters, which rebuilds the column's rules from the rows;
 * Cancel leaves the list untouched. Dates are stored as invariant MM/dd/yyyy text both ways, and
 * an empty zone is swapped for a placeholder control.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using StiCheckBox = Stimulsoft.Controls.StiCheckBox;

namespace Stimulsoft.Report.Design.Dashboard.Table
{
    public class StiTableElementFiltersForm : StiForm
    {
        #region Fields
        private IStiDesignerBase designer;
        /// <summary>
        /// The caller's list: WriteColumnFilters removes and inserts rules in this same instance.
        /// </summary>
        private List<StiDataFilterRule> filterRules;
        private string columnKey;
        private string columnPath;
        private Type columnType;
        /// <summary>
        /// Each of these values is offered in both value combo boxes of every row.
        /// </summary>
        private List<string> items;

        /// <summary>
        /// Created on first use by UpdateNoFilterState and shown in place of zoneFilters when it
        /// has no rows.
        /// </summary>
        private StiNoFieldControl noFieldControl;

        #endregion

        private IContainer components;
        private StiTableZoneContainer zoneFilters;
        public StiToolBar toolbar;
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        public StiCheckBox checkBoxFilterOn;
        private StiButton tbAddLevel;
        private StiToolButton stiToolButton1;
        private StiToolButton separatorButtons;

        public StiTableElementFiltersForm(IStiDesignerBase designer, List<StiDataFilterRule> filterRules, string columnKey,
            string columnPath, Type columnType, List<string> items) 
        {
            StiFormExt.InitializeNetCoreFont(this);

            DoubleBuffered = true;

            InitializeComponent();
            Localize();

            this.designer = designer;
            this.filterRules = filterRules;
            this.columnKey = columnKey;
            this.columnPath = columnPath;
            this.columnType = columnType;
            this.items = items;

            // Reading comes after InitializeComponent, because it sets the checkbox and adds rows
            // to controls that must already exist.
            ReadColumnFilters();

            // This checks the whole list, not just this column's rules, so a default EqualTo row
            // is added only when the list is completely empty.
            if (filterRules.Count == 0) 
            {
                AddFilter(StiDataFilterCondition.EqualTo);
            }
            MeasureButtonSize();

            // The handler is attached after the first rows are added, so every later row removal
            // runs CheckState again.
            zoneFilters.ControlRemoved += ZoneFilters_ControlRemoved;
        }

        /// <summary>
        /// This overload reads no existing rules and shows a single row with the given condition.
        /// On OK, that row replaces all of the column's rules but its MapEqualTo rules.
        /// </summary>
        public StiTableElementFiltersForm(IStiDesignerBase designer, List<StiDataFilterRule> filterRules, string columnKey,
            string columnPath, Type columnType, List<string> items, StiDataFilterCondition condition) 
        {
            InitializeComponent();
            Localize();

            this.designer = designer;
            this.filterRules = filterRules;
            this.columnKey = columnKey;
            this.columnPath = columnPath;
            this.columnType = columnType;
            this.items = items;

            // Only the first constructor resizes the add button by its localized text.
            AddFilter(condition);

            zoneFilters.ControlRemoved += ZoneFilters_ControlRemoved;
        }

        /// <summary>
        /// Sets the button to its text width plus fixed padding, then puts the checkbox just to the
        /// right of it, since the localized text can be longer than the designer width.
        /// </summary>
        private void MeasureButtonSize() {
            Size sz = TextRenderer.MeasureText(tbAddLevel.Text, tbAddLevel.Font);
            tbAddLevel.Width = sz.Width + StiScaleUI.I20;

            checkBoxFilterOn.Location = new Point(tbAddLevel.Right + StiScaleUI.I11, checkBoxFilterOn.Location.Y);
        }

        private void CheckState()
        {
            // The one on/off checkbox applies to all rows, so it is only enabled while at least
            // one row exists.
            checkBoxFilterOn.Enabled = zoneFilters.Controls.Count > 0;

            UpdateNoFilterState();
        }

        private void ReadColumnFilters()
        {
            filterRules.Where(r => r.Key == columnKey || (r.Key == null && r.Path == columnPath)).ToList().ForEach(r =>
            {
                // This is set again for each matching rule, so the last rule in list order decides
                // the checkbox state.
                checkBoxFilterOn.Checked = r.IsEnabled;
                AddFilter(r.Condition, r.Value, r.Value2, r.IsExpression);
            });
        }

        public void WriteColumnFilters()
        {
            // Every rule for this column is removed before the rows are written back, so a removed
            // row disappears from the list. The match must stay identical to the one in
            // ReadColumnFilters. MapEqualTo rules get no row, so they stay.
            filterRules.RemoveAll(r => r.Condition != StiDataFilterCondition.MapEqualTo && (r.Key == columnKey || (r.Key == null && r.Path == columnPath)));

            foreach (StiTableElementFilterZoneControl element in zoneFilters.Controls)
            {
                // This turns the localized text back into a condition, the reverse of the Loc.Get
                // lookup in AddFilter.
                StiDataFilterCondition condition = (StiDataFilterCondition)StiFilterHelper.ConvertStringToCondition(element.comboBoxCondition.Text);

                string value = string.Empty;
                string value2 = string.Empty;

                // Blank and null tests take no operand, so their rules are saved with empty Value
                // and Value2.
                if (condition != StiDataFilterCondition.IsBlank &&
                    condition != StiDataFilterCondition.IsNotBlank && 
                    condition != StiDataFilterCondition.IsNull && 
                    condition != StiDataFilterCondition.IsNotNull) 
                {
                    if (columnType.IsDateType() && !element.checkBoxExpression.Checked)
                    {
                        // The invariant format here must match the TryParseExact pattern in
                        // AddFilter, or saved dates fall back to today when the form is reopened.
                        value = element.datePickerValue.Value.ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);
                        if (condition == StiDataFilterCondition.Between || condition == StiDataFilterCondition.NotBetween)
                        {
                            value2 = element.datePickerValue2.Value.ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // When the row shows its boolean combo, that value wins. Otherwise an
                        // expression row reads its text box and a plain row reads its value combo.
                        value = element.comboBoxBoolean.Visible ? element.comboBoxBoolean.Text :
                            element.checkBoxExpression.Checked ? element.textBoxValue.Text :
                            element.comboBoxValue.Text;
                        if (condition == StiDataFilterCondition.Between || condition == StiDataFilterCondition.NotBetween)
                        {
                            value2 = element.checkBoxExpression.Checked ? element.textBoxValue2.Text : element.comboBoxValue2.Text;
                        }
                    }
                }

                var rule = new StiDataFilterRule
                {
                    Key = columnKey,
                    Path = columnPath,
                    Condition = condition,
                    Value = value,
                    Value2 = value2,
                    IsEnabled = checkBoxFilterOn.Checked,
                    IsExpression = element.checkBoxExpression.Checked,
                };
                // Every rule is put at the front, so rows A then B leave the list starting with B,
                // A, ahead of other columns' rules.
                filterRules.Insert(0, rule);
            }
        }

        private void AddFilter()
        {
            // A new row copies the last row's condition. With no rows it uses EqualTo.
            var lastControl = zoneFilters.Controls.Count > 0 ? zoneFilters.Controls[zoneFilters.Controls.Count - 1] as StiTableElementFilterZoneControl : null;
            var lastCondition = lastControl != null ? (StiDataFilterCondition)StiFilterHelper.ConvertStringToCondition(lastControl.comboBoxCondition.Text) : StiDataFilterCondition.EqualTo;
            AddFilter(lastCondition);
        }

        private void AddFilter(StiDataFilterCondition condition)
        {
            AddFilter(condition, string.Empty, string.Empty, false);
        }

        private void AddFilter(StiDataFilterCondition condition, string value, string value2, bool isExpression) 
        {
            // MapEqualTo rules get no row. WriteColumnFilters leaves them in the list.
            if (condition == StiDataFilterCondition.MapEqualTo) return;

            var panel = new StiTableElementFilterZoneControl(designer, this.columnType);
            panel.comboBoxCondition.Text = Loc.Get("PropertyEnum", $"StiFilterCondition{condition}");
            panel.checkBoxExpression.Checked = isExpression;

            // Holds the new row for the lambda below.
            var sh = panel;
            items.ForEach(i =>
            {
                sh.comboBoxValue.Items.Add(i);
                sh.comboBoxValue2.Items.Add(i);
            });

            if (columnType.IsDateType() && !isExpression)
            {
                DateTime date;
                // Empty or unparsable text uses the current date. For example, "" or "2024-01-05"
                // gives today, while "01/05/2024" gives January 5.
                if (!DateTime.TryParseExact(value, "MM'/'dd'/'yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    date = DateTime.Now;

                panel.datePickerValue.Value = date;

                if (!DateTime.TryParseExact(value2, "MM'/'dd'/'yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    date = DateTime.Now;

                panel.datePickerValue2.Value = date;
            }
            else if (isExpression) 
            {
                panel.textBoxValue.Text = value;
                panel.textBoxValue2.Text = value2;
            }
            else
            {
                panel.comboBoxValue.Text = value;
                panel.comboBoxValue2.Text = value2;
                // Only a value that lowercases to "true" selects True. For example, "TRUE" gives
                // True, while "" or "yes" gives False.
                panel.comboBoxBoolean.Text = !string.IsNullOrEmpty(value) && value.ToLower() == "true" ? "True" : "False";
            }

            zoneFilters.Controls.Add(panel);
            // Focus goes to the new row's text box. CheckState then updates the checkbox and the
            // placeholder.
            panel.textBoxValue.Focus();
            CheckState();
        }

        private void UpdateNoFilterState()
        {
            if (noFieldControl == null)
            {
                Bitmap image = ImageHelper.CreateGrayScaleImage(StiReportDesignImages.Actions.Filter(StiImageSize.Large, false));
                string text = StiLocalization.Get("FormBand", "NoFilters");
                // The placeholder takes the zone's size and position at the moment it is created,
                // and it is not resized later.
                noFieldControl = new StiNoFieldControl(zoneFilters.Width, zoneFilters.Height, false, image, null, text);
                noFieldControl.Anchor = AnchorStyles.None;
                noFieldControl.Location = new Point(zoneFilters.Location.X, zoneFilters.Location.Y);
            }

            if (zoneFilters.Controls.Count == 0)
            {
                noFieldControl.Visible = true;
                zoneFilters.Visible = false;
            }
            else if (zoneFilters.Controls.Count > 0)
            {
                noFieldControl.Visible = false;
                zoneFilters.Visible = true;
            }

            // It is added to the form only once, and later calls just toggle its visibility.
            if (!Controls.Contains(noFieldControl))
            {
                Controls.Add(noFieldControl);
            }
        }

        private void Localize()
        {
            Text = Loc.Get("Wizards", "Filters");
            tbAddLevel.Text = Loc.Get("FormBand", "AddFilter");
            checkBoxFilterOn.Text = Loc.Get("PropertyMain", "FilterOn");
            buttonOk.Text = Loc.Get("Buttons", "Ok");
            buttonCancel.Text = Loc.Get("Buttons", "Cancel");
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Puts the cursor in the last row once the form is visible, because focus calls made
            // before it is shown have no effect.
            if (zoneFilters.Controls.Count > 0)
            {
                var c = zoneFilters.Controls[zoneFilters.Controls.Count - 1] as StiTableElementFilterZoneControl;
                c.FocusZoneControl();
            }
            CheckState();
        }

        private void ZoneFilters_ControlRemoved(object sender, ControlEventArgs e) => CheckState();

        private void ButtonAddFilter_Click(object sender, EventArgs e) => AddFilter();

        /// <summary>
        /// buttonOk has DialogResult OK, so the form closes after this handler runs. The Cancel
        /// path never writes back.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e) => WriteColumnFilters();

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container, if there is one, before the base form
            // cleans up.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the add button, a separator and the checkbox docked left in the
        /// toolbar, and OK and Cancel docked right in the bottom panel. The checkbox starts checked
        /// but disabled until CheckState sees a row.
        /// </summary>
        private void InitializeComponent()
        {
            toolbar = new Stimulsoft.Controls.StiToolBar();
            checkBoxFilterOn = new Stimulsoft.Controls.StiCheckBox();
            stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            tbAddLevel = new Stimulsoft.Controls.StiButton();
            stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            buttonOk = new Stimulsoft.Controls.StiButton();
            separatorButtons = new Stimulsoft.Controls.StiToolButton();
            buttonCancel = new Stimulsoft.Controls.StiButton();
            zoneFilters = new StiTableZoneContainer();
            toolbar.SuspendLayout();
            stiGroupLine1.SuspendLayout();
            SuspendLayout();
            // 
            // toolbar
            // 
            toolbar.Controls.Add(checkBoxFilterOn);
            toolbar.Controls.Add(stiToolButton1);
            toolbar.Controls.Add(tbAddLevel);
            toolbar.Location = new Point(24, 23);
            toolbar.Name = "toolbar";
            toolbar.Size = new Size(1294, 64);
            toolbar.TabIndex = 0;
            toolbar.Text = "stiToolBar1";
            // 
            // checkBoxFilterOn
            // 
            checkBoxFilterOn.AutoWidth = true;
            checkBoxFilterOn.BackFill = StiFill.Transparent;
            checkBoxFilterOn.Checked = true;
            checkBoxFilterOn.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxFilterOn.Dock = DockStyle.Left;
            checkBoxFilterOn.Enabled = false;
            checkBoxFilterOn.Location = new Point(174, 6);
            checkBoxFilterOn.Margin = new Padding(4);
            checkBoxFilterOn.Name = "checkBoxFilterOn";
            checkBoxFilterOn.Size = new Size(132, 52);
            checkBoxFilterOn.TabIndex = 1;
            checkBoxFilterOn.Text = "Filter On";
            // 
            // stiToolButton1
            // 
            stiToolButton1.Dock = DockStyle.Left;
            stiToolButton1.Location = new Point(158, 6);
            stiToolButton1.Name = "stiToolButton1";
            stiToolButton1.Size = new Size(16, 52);
            stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            stiToolButton1.TabIndex = 2;
            // 
            // tbAddLevel
            // 
            tbAddLevel.AutoWidth = true;
            tbAddLevel.Dock = DockStyle.Left;
            tbAddLevel.Location = new Point(6, 6);
            tbAddLevel.Margin = new Padding(6);
            tbAddLevel.Name = "tbAddLevel";
            tbAddLevel.Size = new Size(152, 52);
            tbAddLevel.TabIndex = 0;
            tbAddLevel.Text = "Add Filter";
            tbAddLevel.Click += ButtonAddFilter_Click;
            // 
            // stiGroupLine1
            // 
            stiGroupLine1.Controls.Add(buttonOk);
            stiGroupLine1.Controls.Add(separatorButtons);
            stiGroupLine1.Controls.Add(buttonCancel);
            stiGroupLine1.Dock = DockStyle.Bottom;
            stiGroupLine1.Location = new Point(0, 683);
            stiGroupLine1.Margin = new Padding(4);
            stiGroupLine1.Name = "stiGroupLine1";
            stiGroupLine1.Size = new Size(1336, 100);
            stiGroupLine1.TabIndex = 2;
            // 
            // buttonOk
            // 
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Dock = DockStyle.Right;
            buttonOk.Location = new Point(996, 24);
            buttonOk.Margin = new Padding(4);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(150, 52);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "Ok";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += This_OkClick;
            // 
            // separatorButtons
            // 
            separatorButtons.Dock = DockStyle.Right;
            separatorButtons.Location = new Point(1146, 24);
            separatorButtons.Name = "separatorButtons";
            separatorButtons.Size = new Size(16, 52);
            separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            separatorButtons.TabIndex = 1;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Dock = DockStyle.Right;
            buttonCancel.Location = new Point(1162, 24);
            buttonCancel.Margin = new Padding(4);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(150, 52);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // zoneFilters
            // 
            zoneFilters.AllowDrop = true;
            zoneFilters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            zoneFilters.AutoScroll = true;
            zoneFilters.Location = new Point(24, 108);
            zoneFilters.Margin = new Padding(2);
            zoneFilters.Name = "zoneFilters";
            zoneFilters.Padding = new Padding(4);
            zoneFilters.Size = new Size(1284, 558);
            zoneFilters.TabIndex = 1;
            // 
            // StiTableElementFiltersForm
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(12F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(1336, 783);
            Controls.Add(stiGroupLine1);
            Controls.Add(toolbar);
            Controls.Add(zoneFilters);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(6);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StiTableElementFiltersForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "StiTableFiltersForm";
            toolbar.ResumeLayout(false);
            toolbar.PerformLayout();
            stiGroupLine1.ResumeLayout(false);
            stiGroupLine1.PerformLayout();
            ResumeLayout(false);

        }
    }
}
