/*
 * Builds one collapsible-style filter group for a single data-transformation column: a header with
 * the column caption and a "filter on" checkbox, and beneath it a stack of filter-condition rows
 * held in a zone container. AddCondition turns a stored StiDataFilterRule into a row (or rejects
 * it), and GetRules turns the rows back into rules in on-screen order. Every row change (add,
 * remove, condition switch) goes through UpdateRows, which re-sorts rows so OR conditions come
 * before AND conditions, resizes the panels and raises RowsChanged. An optional left gutter paints
 * the "or"/"and" connector words between rows.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Dashboard.Table;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TextBox = Stimulsoft.Controls.StiTextBox;
using StiCheckBox = Stimulsoft.Controls.StiCheckBox;

namespace Stimulsoft.Report.Design.DataTransformation.Editors;

[ToolboxItem(false)]
public class StiDataTransformFilterGroupPanel : Panel
{
    #region Consts

    private int HeaderIndent => StiScaleUI.I8;

    #endregion

    #region Fields

    private readonly IStiDesignerBase designer;

    /// <summary>
    /// Value suggestions copied into both value combo boxes of every row this panel creates.
    /// </summary>
    private readonly List<string> items;

    private readonly StiLabel labelColumn;

    private readonly StiCheckBox checkBoxFilterOn;

    private readonly Panel rowsPanel;

    #endregion

    #region Properties

    public StiDataTransformationColumn Column { get; }

    public string Path { get; }

    public Type ColumnType { get; }

    public StiTableZoneContainer ZoneContainer { get; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsFilterOn
    {
        get => checkBoxFilterOn.Checked;
        set => checkBoxFilterOn.Checked = value;
    }

    /// <summary>
    /// Counts the rows currently held by the zone container.
    /// </summary>
    public int RowCount => ZoneContainer.Controls.Count;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsGutterVisible
    {
        get => rowsPanel.Padding.Left > 0;
        set
        {
            // Turning the gutter on shifts the rows right by the gutter width and also pads the
            // header label by the same amount, so the column caption stays aligned with the row
            // contents; the early return skips a repaint when nothing changes.
            var newPadding = value ? GutterWidth : 0;
            if (rowsPanel.Padding.Left == newPadding)
                return;

            rowsPanel.Padding = new Padding(newPadding, 0, 0, 0);
            labelColumn.Padding = new Padding(newPadding + HeaderIndent, 0, 0, 0);
            rowsPanel.Invalidate();
        }
    }

    private int GutterWidth
    {
        get
        {
            // Measures both localized connector words in the current font and takes the wider one,
            // plus a small gap, so either word fits in the gutter.
            var widthOr = TextRenderer.MeasureText(TextOr, Font).Width;
            var widthAnd = TextRenderer.MeasureText(TextAnd, Font).Width;
            return Math.Max(widthOr, widthAnd) + StiScaleUI.I4;
        }
    }

    private string TextOr => Loc.Get("Report", "FilterOr").ToLowerInvariant();
    private string TextAnd => Loc.Get("Report", "FilterAnd").ToLowerInvariant();

    #endregion

    #region Methods

    public StiDataTransformFilterGroupPanel(IStiDesignerBase designer, StiDataTransformationColumn column, string path, Type columnType, List<string> items)
    {
        this.designer = designer;
        this.items = items;

        Column = column;
        Path = path;
        // A null column type falls back to object, so later type checks such as IsDateType never
        // receive null.
        ColumnType = columnType ?? typeof(object);
        Dock = DockStyle.Top;

        checkBoxFilterOn = new StiCheckBox
        {
            Dock = DockStyle.Right,
            Text = Loc.Get("PropertyMain", "FilterOn"),
            AutoWidth = true,
            BackFill = StiFill.Transparent,
            Checked = true
        };

        labelColumn = new StiLabel
        {
            Dock = DockStyle.Fill,
            AutoSize = false,
            BackFill = StiFill.Transparent,
            TextAlign = ContentAlignment.MiddleLeft,
            Padding = new Padding(HeaderIndent, 0, 0, 0),
            Text = string.IsNullOrEmpty(column.Alias) ? column.Name : column.Alias
        };

        var headerPanel = new Panel
        {
            Dock = DockStyle.Top,
            Height = StiScaleUI.I(28),
            Padding = new Padding(0, 0, StiScaleUI.I4, 0),
            BackColor = StiUX.BackgroundDark
        };
        // The fill-docked label is added before the right-docked checkbox, giving it the lower
        // index so WinForms docks it last and it takes only the space the checkbox leaves.
        headerPanel.Controls.Add(labelColumn);
        headerPanel.Controls.Add(checkBoxFilterOn);

        rowsPanel = new Panel { Dock = DockStyle.Top };
        rowsPanel.Paint += RowsPanel_Paint;

        ZoneContainer = new StiTableZoneContainer { Dock = DockStyle.Fill, AllowDrop = false };
        // Rows removed from the container must be unhooked and trigger a relayout, so removal is
        // observed here rather than in each caller.
        ZoneContainer.ControlRemoved += ZoneContainer_ControlRemoved;
        rowsPanel.Controls.Add(ZoneContainer);

        Controls.Add(rowsPanel);
        Controls.Add(headerPanel);
    }

    public bool IsColumnRule(StiDataFilterRule rule)
    {
        // Rules are matched by column key first; a rule without a key falls back to matching by
        // data path.
        return rule.Key == Column.Key || ((rule.Key == null) && (rule.Path == Path));
    }

    public bool AddCondition(StiDataFilterRule rule)
    {
        // Passing a null rule yields a blank row with the control's default condition.
        var control = new StiTableElementFilterZoneControl(designer, ColumnType);
        if (rule != null)
        {
            var conditionText = Loc.Get("PropertyEnum", $"StiFilterCondition{rule.Condition}");
            // Custom conditions, and conditions whose localized name is not offered by this row's
            // combo box, cannot be shown; the row is disposed and false tells the caller the rule
            // was not added.
            var found = (rule.Condition != StiDataFilterCondition.Custom && control.comboBoxCondition.Items.Contains(conditionText));
            if (!found)
            {
                control.Dispose();
                return false;
            }

            control.comboBoxCondition.Text = conditionText;
            control.checkBoxExpression.Checked = rule.IsExpression;
        }

        foreach (var item in items)
        {
            control.comboBoxValue.Items.Add(item);
            control.comboBoxValue2.Items.Add(item);
        }

        // Values are read only after the suggestion items are loaded into the combo boxes.
        if (rule != null)
            ReadValues(control, rule);

        // Changing a row's condition can change its OR/AND grouping, so it triggers a re-sort; the
        // handler is detached again in ZoneContainer_ControlRemoved.
        control.comboBoxCondition.SelectedIndexChanged += ComboBoxCondition_SelectedIndexChanged;

        ZoneContainer.Controls.Add(control);
        control.FocusZoneControl();

        UpdateRows();

        return true;
    }

    private void ReadValues(StiTableElementFilterZoneControl control, StiDataFilterRule rule)
    {
        // Literal dates go to the date pickers; expressions and all other types use text boxes or
        // combo boxes.
        if (ColumnType.IsDateType() && !rule.IsExpression)
        {
            control.datePickerValue.Value = ParseDate(rule.Value);
            control.datePickerValue2.Value = ParseDate(rule.Value2);
        }
        else
        {
            if (rule.IsExpression)
            {
                control.textBoxValue.Text = rule.Value;
                control.textBoxValue2.Text = rule.Value2;
            }
            else
            {
                control.comboBoxValue.Text = rule.Value;
                control.comboBoxValue2.Text = rule.Value2;
                // The boolean comparison is case-insensitive and a null value becomes "False".
                control.comboBoxBoolean.Text = rule.Value?.ToLowerInvariant() == "true" ? "True" : "False";
            }
        }
    }

    private DateTime ParseDate(string value)
    {
        // Dates are stored in a fixed invariant month/day/year form; a null value or any other
        // format makes the picker fall back to the current moment.
        var result = DateTime.TryParseExact(value, "MM'/'dd'/'yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date);
        return result ? date : DateTime.Now;
    }

    public List<StiDataFilterRule> GetRules(StiDataFilterOperation operation)
    {
        // Rules come out in on-screen order, which after SortRows means OR rules before AND rules.
        return GetRowsInVisualOrder().Select(c => GetRule(c, operation)).ToList();
    }

    private StiDataFilterRule GetRule(StiTableElementFilterZoneControl control, StiDataFilterOperation operation)
    {
        var condition = GetCondition(control);
        var isExpression = control.checkBoxExpression.Checked;
        var isRangeCondition = condition == StiDataFilterCondition.Between || condition == StiDataFilterCondition.NotBetween;
        var value = string.Empty;
        var value2 = string.Empty;

        // Blank and null checks take no operand, so both values stay empty for them.
        if (condition != StiDataFilterCondition.IsBlank && condition != StiDataFilterCondition.IsNotBlank
            && condition != StiDataFilterCondition.IsNull && condition != StiDataFilterCondition.IsNotNull)
        {
            if (ColumnType.IsDateType() && !isExpression)
            {
                value = control.datePickerValue.Value.ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);

                // Only Between and NotBetween use a second value; other conditions leave value2
                // empty.
                if (isRangeCondition)
                    value2 = control.datePickerValue2.Value.ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                // When the boolean selector is shown, it supplies the first value even if the
                // expression box is checked.
                if (control.comboBoxBoolean.Visible)
                {
                    value = control.comboBoxBoolean.Text;
                }
                else
                {
                    value = isExpression
                       ? control.textBoxValue.Text
                       : control.comboBoxValue.Text;
                }

                if (isRangeCondition)
                {
                    value2 = isExpression
                        ? control.textBoxValue2.Text
                        : control.comboBoxValue2.Text;
                }
            }
        }

        // Every rule gets the same operation passed by the caller and shares the header checkbox's
        // enabled state.
        return new StiDataFilterRule
        {
            Key = Column.Key,
            Path = Path,
            Condition = condition,
            Operation = operation,
            Value = value,
            Value2 = value2,
            IsEnabled = IsFilterOn,
            IsExpression = isExpression
        };
    }

    private StiDataFilterCondition GetCondition(StiTableElementFilterZoneControl control)
    {
        var condition = control.comboBoxCondition.Text;
        // The combo box holds localized text, which the helper maps back to a condition value.
        var result = StiFilterHelper.ConvertStringToCondition(condition);
        return (StiDataFilterCondition)result;
    }

    private StiDataFilterOperation GetOperation(StiTableElementFilterZoneControl control)
    {
        // Builds a throwaway rule carrying only the condition, so the helper decides OR or AND
        // purely from the condition.
        return StiDataFilterRuleHelper.GetFilterOperation(new StiDataFilterRule(null, null, GetCondition(control)));
    }

    private List<StiTableElementFilterZoneControl> GetRowsInVisualOrder()
    {
        // The zone container's child collection is kept in the reverse of display order, so it is
        // reversed to read rows top to bottom.
        return ZoneContainer.Controls.Cast<StiTableElementFilterZoneControl>().Reverse().ToList();
    }

    private void UpdateRows()
    {
        // Sorting comes first so that the painted gutter labels and the RowsChanged listeners see
        // the final order.
        SortRows();

        var rowsHeight = ZoneContainer.Controls.Cast<Control>().Sum(c => c.Height);
        // The rows panel is sized to fit every row exactly, with the container's top and bottom
        // padding.
        rowsPanel.Height = rowsHeight + ZoneContainer.Padding.Vertical;

        // The panel's own height is the header plus the rows panel plus a small bottom margin.
        Height = Controls.Cast<Control>().Sum(c => c.Height) + StiScaleUI.I8;
        rowsPanel.Invalidate();
        RowsChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Orders filter rows by operation: all OR rows first, then all AND rows, stable within group.
    /// Skipped when the rows are already in that order.
    /// </summary>
    private void SortRows()
    {
        // For example, on-screen order [A (AND), B (OR)] sorts to [B, A].
        var rows = GetRowsInVisualOrder();
        var sorted = rows
            .Where(r => GetOperation(r) == StiDataFilterOperation.Or)
            .Concat(rows.Where(r => GetOperation(r) == StiDataFilterOperation.And))
            .ToList();

        if (rows.SequenceEqual(sorted))
            return;

        // Layout is suspended so the container relays out once after all index changes instead of
        // once per move.
        ZoneContainer.SuspendLayout();
        for (var i = 0; i < sorted.Count; i++)
            ZoneContainer.Controls.SetChildIndex(sorted[i], sorted.Count - 1 - i);
        ZoneContainer.ResumeLayout();
    }

    private void RowsPanel_Paint(object sender, PaintEventArgs e)
    {
        if (!IsGutterVisible)
            return;

        var items = GetRowsInVisualOrder();
        var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.Right | TextFormatFlags.SingleLine;

        // The first row has no connector before it, so labeling starts at the second row, each one
        // showing its own operation.
        for (int i = 1; i < items.Count; i++)
        {
            var item = items[i];
            var text = GetOperation(item) == StiDataFilterOperation.Or ? TextOr : TextAnd;
            // Row coordinates are relative to the zone container, so its top offset converts them
            // to rows-panel coordinates; the width leaves the gutter gap free for the
            // right-aligned text.
            var textBounds = new Rectangle(0, ZoneContainer.Top + item.Top, GutterWidth - StiScaleUI.I4, item.Height);
            TextRenderer.DrawText(e.Graphics, text, Font, textBounds, StiUX.InputForegroundHint, flags);
        }
    }

    private void ComboBoxCondition_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateRows();
    }

    private void ZoneContainer_ControlRemoved(object sender, ControlEventArgs e)
    {
        var control = e.Control as StiTableElementFilterZoneControl;
        if (control != null)
            control.comboBoxCondition.SelectedIndexChanged -= ComboBoxCondition_SelectedIndexChanged;

        UpdateRows();
    }

    #endregion

    #region Events

    public event EventHandler RowsChanged;

    #endregion
}
