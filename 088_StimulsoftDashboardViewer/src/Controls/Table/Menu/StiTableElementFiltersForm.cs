/*
 * Edits the filter rules of one table column in a dialog, with one editor row per rule. A
 * constructor keeps the caller's rule list and the column's identity, then either loads the
 * column's existing rules as rows or starts from one row with a given condition. Rows are added
 * through the AddFilter overloads, which also enable the Filter On check box. Only OK writes back:
 * the column's non-map rules are removed from the shared list and rebuilt from the rows, so Cancel
 * leaves the list as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using StiCheckBox = Stimulsoft.Controls.StiCheckBox;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table.Menu
{
    public class StiTableElementFiltersForm : StiForm
    {
        #region Fields
        private IStiDesignerBase designer;
        /// <summary>
        /// The caller's list, changed in place by WriteColumnFilters; rules of other columns stay
        /// in it.
        /// </summary>
        private List<StiDataFilterRule> filterRules;
        /// <summary>
        /// A rule belongs to this column when its Key equals this value, or when it has no Key and
        /// its Path equals columnPath.
        /// </summary>
        private string columnKey;
        private string columnPath;
        /// <summary>
        /// Chooses the editors: for a date type, non-expression values go through the date pickers
        /// instead of the combo boxes.
        /// </summary>
        private Type columnType;
        /// <summary>
        /// Values offered in both value combo boxes of every row.
        /// </summary>
        private List<string> items;
        #endregion

        #region Methods
        /// <summary>
        /// Filter On only applies to rows, so it stays disabled, as InitializeComponent sets it,
        /// until a row exists; AddFilter calls this after each row.
        /// </summary>
        private void CheckState()
        {
            this.checkBoxFilterOn.Enabled = this.zoneFilters.Controls.Count > 0;
        }

        private void ReadColumnFilters()
        {
            this.filterRules
                .Where(r => r.Key == this.columnKey || (r.Key == null && r.Path == this.columnPath))
                .ToList()
                .ForEach(r =>
                {
                    // One check box serves all rows, so the last matching rule sets it, including
                    // a map rule that AddFilter then skips.
                    this.checkBoxFilterOn.Checked = r.IsEnabled;
                    this.AddFilter(r.Condition, r.Value, r.Value2, r.IsExpression);
                });
        }

        public void WriteColumnFilters()
        {
            // Clears every rule for this column, matched by key or, for keyless rules, by path,
            // but its map rules, which have no zone. The zones then become the column's other
            // rules, and removing all zones removes the column's filters.
            this.filterRules.RemoveAll(r => r.Condition != StiDataFilterCondition.MapEqualTo && (r.Key == this.columnKey || (r.Key == null && r.Path == this.columnPath)));

            foreach (StiTableElementFilterZoneControl filter in this.zoneFilters.Controls)
            {
                var condition = StiFilterHelper.ConvertStringToCondition(filter.comboBoxCondition.Text);

                // Blank and null conditions take no operand, so their rules keep both values
                // empty.
                var value = string.Empty;
                var value2 = string.Empty;

                if (condition != StiDataFilterCondition.IsBlank &&
                    condition != StiDataFilterCondition.IsNotBlank &&
                    condition != StiDataFilterCondition.IsNull &&
                    condition != StiDataFilterCondition.IsNotNull)
                {
                    if (TypeExt.IsDateType(this.columnType) && !filter.checkBoxExpression.Checked)
                    {
                        // Month first, zero-padded, with literal slashes and the invariant
                        // culture, which is the format AddFilter parses, so the value reads back
                        // the same under any user locale.
                        value = filter.datePickerValue.Value.ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        if (condition == StiDataFilterCondition.Between ||
                            condition == StiDataFilterCondition.NotBetween)
                        {
                            value2 = filter.datePickerValue2.Value.ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // A visible Boolean combo wins; otherwise the expression text box is used
                        // when Expression is checked, else the value combo.
                        value = filter.comboBoxBoolean.Visible ? filter.comboBoxBoolean.Text : filter.checkBoxExpression.Checked ? filter.textBoxValue.Text : filter.comboBoxValue.Text;
                        if (condition == StiDataFilterCondition.Between ||
                            condition == StiDataFilterCondition.NotBetween)
                        {
                            // The second value is only stored for Between and NotBetween; other
                            // conditions keep it empty.
                            value2 = filter.checkBoxExpression.Checked ? filter.textBoxValue2.Text : filter.comboBoxValue2.Text;
                        }
                    }
                }

                // Every rule gets the same IsEnabled from the shared check box, whatever the rule
                // it was loaded from had.
                var rule = new StiDataFilterRule
                {
                    Key = this.columnKey,
                    Path = this.columnPath,
                    Condition = condition,
                    Value = value,
                    Value2 = value2,
                    IsEnabled = this.checkBoxFilterOn.Checked,
                    IsExpression = filter.checkBoxExpression.Checked
                };

                // Each row goes to the front, so rows A, B, C end up as C, B, A at the head of the
                // list, ahead of all other rules.
                this.filterRules.Insert(0, rule);
            }
        }

        private void AddFilter()
        {
            // A new row repeats the last row's condition, or uses EqualTo when there are no rows
            // or the last child is not a filter row.
            var lastFilter = this.zoneFilters.Controls.Count > 0 ? this.zoneFilters.Controls[this.zoneFilters.Controls.Count - 1] as StiTableElementFilterZoneControl : null;
            var condition = lastFilter != null ? StiFilterHelper.ConvertStringToCondition(lastFilter.comboBoxCondition.Text) : StiDataFilterCondition.EqualTo;
            AddFilter(condition);
        }

        private void AddFilter(StiDataFilterCondition condition)
        {
            AddFilter(condition, string.Empty, string.Empty, false);
        }

        private void AddFilter(StiDataFilterCondition condition, string value, string value2, bool isExpression)
        {
            // Map conditions have no editor row here. Those rules are not shown, and
            // WriteColumnFilters keeps them on OK.
            if (condition == StiDataFilterCondition.MapEqualTo) return;

            var filter = new StiTableElementFilterZoneControl(this.designer, this.columnType);
            // The combo shows the localized enum name; WriteColumnFilters turns that text back
            // into a condition with StiFilterHelper.
            filter.comboBoxCondition.Text = Loc.Get("PropertyEnum", $"StiFilterCondition{condition}");
            filter.checkBoxExpression.Checked = isExpression;

            var control = filter;
            this.items.ForEach(i =>
            {
                control.comboBoxValue.Items.Add(i);
                control.comboBoxValue2.Items.Add(i);
            });

            if (TypeExt.IsDateType(this.columnType) && !isExpression)
            {
                DateTime dtValue;
                // Empty or malformed text fails the exact parse, so the picker falls back to the
                // current time.
                if (DateTime.TryParseExact(value, "MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtValue))
                {
                    control.datePickerValue.Value = dtValue;
                }
                else
                {
                    control.datePickerValue.Value = DateTime.Now;
                }

                DateTime dtValue2;
                if (DateTime.TryParseExact(value2, "MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtValue2))
                {
                    control.datePickerValue2.Value = dtValue2;
                }
                else
                {
                    control.datePickerValue2.Value = DateTime.Now;
                }
            }
            else
            {
                if (isExpression)
                {
                    control.textBoxValue.Text = value;
                    control.textBoxValue2.Text = value2;
                }
                else
                {
                    control.comboBoxValue.Text = value;
                    control.comboBoxValue2.Text = value2;
                    // Any casing of "true" selects True; anything else, empty included, selects
                    // False.
                    control.comboBoxBoolean.Text = !string.IsNullOrEmpty(value) && value.ToLower() == "true" ? "True" : "False";
                }
            }

            this.zoneFilters.Controls.Add(control);
            control.textBoxValue.Focus();

            CheckState();
        }

        private void Localize()
        {
            // Runs after InitializeComponent, whose English default texts would otherwise replace
            // these.
            this.Text = Loc.Get("Wizards", "Filters");
            this.tbAddLevel.Text = Loc.Get("FormBand", "AddFilter");
            this.checkBoxFilterOn.Text = Loc.Get("PropertyMain", "FilterOn");
            this.buttonOk.Text = Loc.Get("Buttons", "Ok");
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");
        }
        #endregion

        #region Events
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Focus waits until the form is visible; the last row, the one added most recently,
            // receives it.
            if (this.zoneFilters.Controls.Count > 0)
            {
                var filter = this.zoneFilters.Controls[this.zoneFilters.Controls.Count - 1] as StiTableElementFilterZoneControl;
                filter.FocusZoneControl();
            }
        }

        private void ButtonAddFilter_Click(object sender, EventArgs e)
        {
            this.AddFilter();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // buttonOk has DialogResult OK, so the modal form closes after this writes back;
            // Cancel or Esc skip it and leave the list untouched.
            this.WriteColumnFilters();
        }
        #endregion

        #region Constructor
        public StiTableElementFiltersForm(IStiDesignerBase designer, List<StiDataFilterRule> filterRules, string columnKey, string columnPath, Type columnType, List<string> items)
        {
            DoubleBuffered = true;
            this.InitializeComponent();
            this.Localize();
            // The fields must be set before ReadColumnFilters, since AddFilter builds each row
            // from designer, columnType and items.
            this.designer = designer;
            this.filterRules = filterRules;
            this.columnKey = columnKey;
            this.columnPath = columnPath;
            this.columnType = columnType;
            this.items = items;
            this.ReadColumnFilters();
        }

        /// <summary>
        /// Starts from a single new row with the given condition and does not load the column's
        /// existing rules. On OK those existing rules, but the map rules, are still replaced.
        /// </summary>
        public StiTableElementFiltersForm(IStiDesignerBase designer, List<StiDataFilterRule> filterRules, string columnKey, string columnPath, Type columnType, List<string> items, StiDataFilterCondition condition)
        {
            this.InitializeComponent();
            this.Localize();
            this.designer = designer;
            this.filterRules = filterRules;
            this.columnKey = columnKey;
            this.columnPath = columnPath;
            this.columnType = columnType;
            this.items = items;
            this.AddFilter(condition);
        }
        #endregion

        #region Components
        private System.ComponentModel.IContainer components = null;
        private StiTableZoneContainer zoneFilters;
        public StiToolBar toolbar;
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        public StiCheckBox checkBoxFilterOn;
        private StiButton tbAddLevel;
        private StiToolButton stiToolButton1;
        private StiToolButton separatorButtons;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked children are laid out starting from the last one added, so in the toolbar the Add
        /// Filter button sits leftmost, then the separator, then Filter On; Enter triggers OK and
        /// Esc triggers Cancel through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolbar = new StiToolBar();
            this.checkBoxFilterOn = new StiCheckBox();
            this.stiToolButton1 = new StiToolButton();
            this.tbAddLevel = new StiButton();
            this.stiGroupLine1 = new StiButtonPanel();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.zoneFilters = new StiTableZoneContainer();
            this.toolbar.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbar
            // 
            this.toolbar.Controls.Add(this.checkBoxFilterOn);
            this.toolbar.Controls.Add(this.stiToolButton1);
            this.toolbar.Controls.Add(this.tbAddLevel);
            this.toolbar.Location = new System.Drawing.Point(24, 23);
            this.toolbar.Name = "toolbar";
            this.toolbar.Size = new System.Drawing.Size(1288, 64);
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "stiToolBar1";
            // 
            // checkBoxFilterOn
            // 
            this.checkBoxFilterOn.Checked = true;
            this.checkBoxFilterOn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxFilterOn.Dock = DockStyle.Left;
            this.checkBoxFilterOn.Enabled = false;
            this.checkBoxFilterOn.Location = new System.Drawing.Point(248, 6);
            this.checkBoxFilterOn.Margin = new Padding(4);
            this.checkBoxFilterOn.Name = "checkBoxFilterOn";
            this.checkBoxFilterOn.Size = new System.Drawing.Size(308, 52);
            this.checkBoxFilterOn.TabIndex = 1;
            this.checkBoxFilterOn.Text = "Filter On";
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = DockStyle.Left;
            this.stiToolButton1.Location = new System.Drawing.Point(232, 6);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(16, 52);
            this.stiToolButton1.Style = StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 82;
            // 
            // tbAddLevel
            // 
            this.tbAddLevel.Dock = DockStyle.Left;
            this.tbAddLevel.FixedHeight = true;
            this.tbAddLevel.Location = new System.Drawing.Point(6, 6);
            this.tbAddLevel.Margin = new Padding(6);
            this.tbAddLevel.Name = "tbAddLevel";
            this.tbAddLevel.Size = new System.Drawing.Size(226, 52);
            this.tbAddLevel.TabIndex = 0;
            this.tbAddLevel.Text = "Add Filter";
            this.tbAddLevel.UseVisualStyleBackColor = true;
            this.tbAddLevel.Click += ButtonAddFilter_Click;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 683);
            this.stiGroupLine1.Margin = new Padding(4);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(1336, 100);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(996, 24);
            this.buttonOk.Margin = new Padding(4);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += this.This_OkClick;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(1146, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(1162, 24);
            this.buttonCancel.Margin = new Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // zoneFilters
            // 
            this.zoneFilters.AllowDrop = true;
            this.zoneFilters.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            this.zoneFilters.AutoScroll = true;
            this.zoneFilters.BackColor = Color.White;
            this.zoneFilters.Location = new System.Drawing.Point(24, 102);
            this.zoneFilters.Margin = new Padding(2);
            this.zoneFilters.Name = "zoneFilters";
            this.zoneFilters.Padding = new Padding(4);
            this.zoneFilters.Size = new System.Drawing.Size(1288, 556);
            this.zoneFilters.TabIndex = 1;
            // 
            // StiTableElementFiltersForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1336, 783);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.zoneFilters);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiTableElementFiltersForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "StiTableFiltersForm";
            this.toolbar.ResumeLayout(false);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
