/*
 * Provides the designer dialog for editing a component's conditional formatting: highlight rules
 * with one or more filters, data bars, color scales and icon sets. The constructor turns each
 * condition in the passed collection into an editing control whose list entry goes into
 * listBoxConditions, with the list entry's Tag pointing back at the control. On OK, FillConditions
 * clears the same collection and rebuilds it from the list entries, top to bottom, after an undo
 * point has been saved. Cancel or Escape only closes the window, so the collection is changed only
 * on OK. Column choices go through a shared data builder that fills each control's tree view, and
 * double-clicking a tree node writes the chosen column back into that control.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StimulsoftColor = System.Drawing.Color;
using ContentAlignment = System.Drawing.ContentAlignment;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using StiTextBox = Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox;
using StiColorHelper = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper;

namespace Stimulsoft.Report.WpfDesign.Design
{
    [DesignTimeVisible(false)]
    public partial class StiConditionsEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Report whose styles, dictionary and designer control are used to build column trees and
        /// to pack and unpack expressions.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Collection handed in by the caller; it is read once in the constructor and overwritten
        /// in place by FillConditions when OK is pressed.
        /// </summary>
        private StiConditionsCollection conditions;
        /// <summary>
        /// Component being edited; its type decides allowExpression, and its Report's designer
        /// receives the undo point and the refresh on OK.
        /// </summary>
        private StiComponent component;
        /// <summary>
        /// True only when the component is a StiText; it enables the data bar, color scale and icon
        /// set buttons and is ANDed into every highlight's assign-expression flag on save.
        /// </summary>
        private bool allowExpression = false;
        /// <summary>
        /// One builder shared by every editing control, used to fill each control's column tree
        /// from the report's data dictionary.
        /// </summary>
        private StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();
        #endregion

        #region Methods
        /// <summary>
        /// Loads the window's captions from the localization tables; it must run after
        /// InitializeComponent because it writes into the named XAML elements.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormConditions", "title");

            // The localized strings mark access keys with '&'; replacing it with '_' turns that
            // into a WPF access key, for example "&Ok" becomes "_Ok".
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            // The text label cannot show an access key, so the '&' is dropped rather than
            // converted.
            this.labelAddCondition.Text = StiLocalization.Get("FormConditions", "AddCondition").Replace("&", "");
            this.buttonItemHightlight.Header = StiLocalization.Get("PropertyMain", "HighlightCondition");
            this.buttonItemDataBar.Header = StiLocalization.Get("PropertyMain", "DataBarCondition");
            this.buttonItemColorScale.Header = StiLocalization.Get("PropertyMain", "ColorScaleCondition");
            this.buttonItemIconSet.Header = StiLocalization.Get("PropertyMain", "IconSetCondition");
        }

        /// <summary>
        /// Removes a condition's entry from the list and refreshes the move buttons; an item that
        /// is not in the list gives -1 and nothing is removed.
        /// </summary>
        internal void RemoveCondition(StiListBoxItemWithDelete item)
        {
            var index = this.listBoxConditions.Items.IndexOf(item);
            if (index != -1) this.listBoxConditions.Items.RemoveAt(index);

            RefreshButtonStates();
        }

        /// <summary>
        /// Puts the move-up and move-down images and the icons of the four add-condition menu items
        /// onto their buttons.
        /// </summary>
        private void InitImage()
        {
            this.buttonMoveUp.Content = StiControlsWpfImages.Actions.MoveUp().ToInteractiveImage();
            this.buttonMoveDown.Content = StiControlsWpfImages.Actions.MoveDown().ToInteractiveImage();

            this.buttonItemHightlight.Icon = StiDesignerWpfImages.Actions.NewHighlightCondition().ToImage();
            this.buttonItemDataBar.Icon = StiDesignerWpfImages.Actions.NewDataBarCondition().ToImage();
            this.buttonItemColorScale.Icon = StiDesignerWpfImages.Actions.NewColorScaleCondition().ToImage();
            this.buttonItemIconSet.Icon = StiDesignerWpfImages.Actions.NewIconSetCondition().ToImage();
        }

        /// <summary>
        /// Enables moving only where a neighbour exists: with three items, index 0 allows only
        /// down, index 2 allows only up, index 1 allows both, and no selection disables both.
        /// </summary>
        private void RefreshButtonStates()
        {
            var selectedIndex = this.listBoxConditions.SelectedIndex;

            if (selectedIndex == -1 || this.listBoxConditions.Items.Count == 0)
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
            else
            {
                this.buttonMoveUp.IsEnabled = selectedIndex > 0;
                this.buttonMoveDown.IsEnabled = selectedIndex < this.listBoxConditions.Items.Count - 1;
            }
        }

        /// <summary>
        /// Turns one filter row of a highlight into a StiFilter, reading its UI text and mapping
        /// the localized combo box texts back to enum values with StiFilterHelper.
        /// </summary>
        private StiFilter GetFilterCondition(StiConditionItemZoneControl control)
        {
            StiFilterItem item = StiFilterItem.Value;
            string value1 = control.tbValue1.Text;
            if (control.comboBoxBoolean.Visibility == Visibility.Visible)
                value1 = control.comboBoxBoolean.Text;
            string value2 = control.tbValue2.Text;
            // The expression is stored with braces, so text "Sum(x)" becomes "{Sum(x)}";
            // BuildConditions strips these braces again when the row is loaded.
            string expression = "{" + control.textBoxExpression.Text + "}";

            // The column header holds either a column path or the NoColumn placeholder, and the
            // placeholder is stored as an empty column name.
            string colName = control.comboBoxColumnRun.Header.ToString();
            if (colName == StiWpfDataBuilderEx.NoColumn) colName = string.Empty;

            // The filter kind is matched against the localized caption, so comboBoxItem must show
            // exactly the strings that AddLevelFilterCondition puts in its list.
            if (control.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
            {
                item = StiFilterItem.Value;
                expression = string.Empty;
            }
            else if (control.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
            {
                item = StiFilterItem.Expression;
                value1 = value2 = string.Empty;
            }

            // The condition combo box text is turned back into a StiFilterCondition value by the
            // helper.
            var condition = StiFilterHelper.ConvertStringToCondition(control.comboBoxCondition.Text);

            // The second value is kept only for Between and Not Between; any other condition is
            // saved with an empty Value2.
            if ((control.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween")) &&
                (control.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"))) value2 = string.Empty;

            var dataType = StiFilterHelper.ConvertStringToDataType(control.comboBoxDataType.Text);

            // Date values come from the date boxes rather than the text boxes, and are read while
            // the WinForms application culture is set to the English culture from
            // StiCultureInfo.GetEN.
            if (dataType == StiFilterDataType.DateTime)
            {
                System.Globalization.CultureInfo prevCulture = System.Windows.Forms.Application.CurrentCulture;

                try
                {
                    System.Windows.Forms.Application.CurrentCulture = StiCultureInfo.GetEN(false);
                    value1 = control.textBoxValue1.Text;
                    value2 = control.textBoxValue2.Text;
                }
                finally
                {
                    // The finally block restores the previous culture even if reading the date
                    // boxes throws.
                    System.Windows.Forms.Application.CurrentCulture = prevCulture;
                }
            }
            else
            {
                // For every other data type the values come from the text boxes, and when the
                // Boolean combo box is visible its text is used for the first value.
                value1 = control.tbValue1.Text;
                if (control.comboBoxBoolean.Visibility == Visibility.Visible)
                    value1 = control.comboBoxBoolean.Text;
                value2 = control.tbValue2.Text;
            }

            return new StiFilter(item, colName, condition, value1, value2, dataType, expression);
        }

        /// <summary>
        /// Clears the target collection and rebuilds it in list order, one condition per list
        /// entry, so the order shown in the list becomes the order in the collection.
        /// </summary>
        public void FillConditions(StiConditionsCollection conditions)
        {
            conditions.Clear();

            for (int index = 0; index < this.listBoxConditions.Items.Count; index++)
            {
                // Each entry is a StiListBoxItemWithDelete whose Tag is the editing control that
                // created it; the checks below pick the condition type by that control's type.
                var item = (StiListBoxItemWithDelete)this.listBoxConditions.Items[index];

                #region Highlight
                if (item.Tag is StiConditionZoneControl)
                {
                    var control = item.Tag as StiConditionZoneControl;

                    var textColor = StiColorHelper.WpfColorToColor(control.tbTextColor.SelectedColor);
                    var backColor = StiColorHelper.WpfColorToColor(control.tbBackColor.SelectedColor);
                    var font = control.SelectedFont;

                    // IsChecked is read with .Value here, so the checkbox state is expected to be
                    // true or false, never null.
                    var enabled = control.cbEnabled.IsChecked.Value;

                    // Assigning an expression is kept only when the checkbox is ticked and the
                    // component is a StiText.
                    var assignMode = control.checkBoxCanAssignExpression.IsChecked.Value && this.allowExpression;
                    // The assign expression is unpacked through the designer control before it is
                    // stored, the reverse of the PackExpression call made when the control was
                    // filled.
                    var assignExpression = StiExpressionPacker.UnPackExpression(control.textBoxAssignExpression.Text, report.Designer.DesignerControl, false);

                    var breakIfTrue = control.checkBoxBreakIfTrue.IsChecked.GetValueOrDefault();

                    #region Borders
                    // Border sides stay NotAssigned unless a button is checked; with All or None
                    // unchecked and, for example, Top and Left checked, the value starts at None
                    // and becomes None | Top | Left.
                    var sides = StiConditionBorderSides.NotAssigned;

                    if (control.buttonBordersAll.IsChecked) sides = StiConditionBorderSides.All;
                    else if (control.buttonBordersNone.IsChecked) sides = StiConditionBorderSides.None;
                    else if (control.buttonBordersBottom.IsChecked || control.buttonBordersTop.IsChecked ||
                        control.buttonBordersLeft.IsChecked || control.buttonBordersRight.IsChecked) sides = StiConditionBorderSides.None;

                    if (control.buttonBordersBottom.IsChecked)
                        sides |= StiConditionBorderSides.Bottom;

                    if (control.buttonBordersTop.IsChecked)
                        sides |= StiConditionBorderSides.Top;

                    if (control.buttonBordersLeft.IsChecked)
                        sides |= StiConditionBorderSides.Left;

                    if (control.buttonBordersRight.IsChecked)
                        sides |= StiConditionBorderSides.Right;
                    #endregion

                    #region Permissions
                    // Permissions start empty and gain one flag for each checked allow button, so
                    // with only the text color and borders buttons checked the result is TextColor
                    // | Borders.
                    var permissions = StiConditionPermissions.None;
                    if (control.buttonItemAllowFontName.IsChecked)
                        permissions |= StiConditionPermissions.FontName;

                    if (control.buttonItemAllowFontSize.IsChecked)
                        permissions |= StiConditionPermissions.FontSize;

                    if (control.buttonItemAllowFontBold.IsChecked)
                        permissions |= StiConditionPermissions.FontStyleBold;

                    if (control.buttonItemAllowFontItalic.IsChecked)
                        permissions |= StiConditionPermissions.FontStyleItalic;

                    if (control.buttonItemAllowFontUnderline.IsChecked)
                        permissions |= StiConditionPermissions.FontStyleUnderline;

                    if (control.buttonItemAllowFontStrikeout.IsChecked)
                        permissions |= StiConditionPermissions.FontStyleStrikeout;

                    if (control.buttonItemAllowTextColor.IsChecked)
                        permissions |= StiConditionPermissions.TextColor;

                    if (control.buttonItemAllowBackColor.IsChecked)
                        permissions |= StiConditionPermissions.BackColor;

                    if (control.buttonItemAllowBorders.IsChecked)
                        permissions |= StiConditionPermissions.Borders;
                    #endregion

                    // A style name is stored plainly when it comes from the report and wrapped as
                    // "##name##" when it is one of the designer's global styles, for example
                    // "##Header##".
                    var style = control.SelectedStyle == null ? string.Empty : control.SelectedStyle.Name;

                    if (control.SelectedStyle != null)
                    {
                        // Styles are compared by reference, so only the same style object from
                        // StiOptions.Designer.Styles gets the "##" marks.
                        foreach (StiStyle st in Stimulsoft.Report.StiOptions.Designer.Styles)
                        {
                            if (control.SelectedStyle == st)
                            {
                                style = "##" + style + "##";
                                break;
                            }
                        }
                    }

                    // A highlight with exactly one filter row is saved as a plain StiCondition;
                    // with several rows, or none, it is saved as a StiMultiCondition holding a
                    // filter per row.
                    if (control.panelConditions.Items.Count == 1)
                    {
                        var filter = this.GetFilterCondition(control.panelConditions.Items[0] as StiConditionItemZoneControl);

                        // The filter's braced expression is unpacked before it goes into the
                        // condition, so the stored expression uses the report's own names.
                        var cond = new StiCondition(filter.Item, filter.Column, filter.Condition, filter.Value1, filter.Value2,
                            filter.DataType, StiExpressionPacker.UnPackExpression((string)filter.Expression, report.Designer.DesignerControl, false),
                            textColor, backColor, font, enabled, assignMode, assignExpression);

                        cond.BreakIfTrue = breakIfTrue;

                        cond.BorderSides = sides;
                        cond.Permissions = permissions;
                        cond.Style = style;

                        // The control's Tag carries the Tag of the condition it was built from, so
                        // it survives an edit unchanged.
                        cond.Tag = control.Tag;
                        conditions.Add(cond);
                    }
                    else
                    {
                        // Multi conditions also take the And or Or mode from the radio buttons; a
                        // null IsChecked on radioButtonAnd counts as false and gives Or.
                        var highlightCondition = new StiMultiCondition(textColor, backColor, font, enabled,
                            control.radioButtonAnd.IsChecked.GetValueOrDefault() ? StiFilterMode.And : StiFilterMode.Or,
                            control.checkBoxCanAssignExpression.IsChecked.Value && this.allowExpression,
                            StiExpressionPacker.UnPackExpression(control.textBoxAssignExpression.Text, report.Designer.DesignerControl, false));

                        highlightCondition.BorderSides = sides;
                        highlightCondition.Permissions = permissions;
                        highlightCondition.Style = style;
                        highlightCondition.BreakIfTrue = breakIfTrue;

                        highlightCondition.Tag = control.Tag;

                        // Filters are added in the order the rows appear in panelConditions.
                        foreach (StiConditionItemZoneControl filterControl in control.panelConditions.Items)
                        {
                            var filter = this.GetFilterCondition(filterControl);
                            filter.Expression = StiExpressionPacker.UnPackExpression(filter.Expression, report.Designer.DesignerControl, false);
                            highlightCondition.Filters.Add(filter);
                        }

                        conditions.Add(highlightCondition);
                    }
                }
                #endregion

                #region DataBarCondition
                // Data bar settings are read from combo box positions, and these must match the
                // item order set in AddLevelDataBarControl.
                if (item.Tag is StiDataBarConditionZoneControl)
                {
                    var control = item.Tag as StiDataBarConditionZoneControl;
                    // Index 0 is the solid brush and any other index is the gradient brush.
                    var brushType = control.comboBoxBrush.SelectedIndex == 0 ? Stimulsoft.Report.Components.StiBrushType.Solid : Stimulsoft.Report.Components.StiBrushType.Gradient;
                    var positiveColor = StiColorHelper.WpfColorToColor(control.colorBoxPositiveColor.SelectedColor);
                    var negativeColor = StiColorHelper.WpfColorToColor(control.colorBoxNegativeColor.SelectedColor);
                    // Any selection other than the first ("none") entry turns the border on.
                    var showBorder = control.comboBoxBorders.SelectedIndex != 0 ? true : false;
                    var positiveBorderColor = StiColorHelper.WpfColorToColor(control.colorBoxPositiveBorderColor.SelectedColor);
                    var negativeBorderColor = StiColorHelper.WpfColorToColor(control.colorBoxNegativeBorderColor.SelectedColor);

                    // Direction index 1 maps to LeftToRight and 2 to RighToLeft; index 0 or no
                    // selection keeps Default.
                    var direction = StiDataBarDirection.Default;
                    if (control.comboBoxDirection.SelectedIndex == 1) direction = StiDataBarDirection.LeftToRight;
                    if (control.comboBoxDirection.SelectedIndex == 2) direction = StiDataBarDirection.RighToLeft;

                    // Minimum index 1 is Percent, 2 Value, 3 Minimum; index 0 or no selection
                    // gives Auto.
                    StiMinimumType minType = StiMinimumType.Auto;
                    if (control.comboBoxMinimum.SelectedIndex == 1) minType = StiMinimumType.Percent;
                    else if (control.comboBoxMinimum.SelectedIndex == 2) minType = StiMinimumType.Value;
                    else if (control.comboBoxMinimum.SelectedIndex == 3) minType = StiMinimumType.Minimum;

                    // Text that cannot be parsed as a float, such as an empty box, is swallowed
                    // and leaves the minimum at 0; float.Parse uses the current culture.
                    float value = 0;
                    try
                    {
                        value = float.Parse(control.textBoxMinimum.Text);
                    }
                    catch
                    {
                    }

                    StiMaximumType maxType = StiMaximumType.Auto;
                    if (control.comboBoxMaximum.SelectedIndex == 1) maxType = StiMaximumType.Percent;
                    else if (control.comboBoxMaximum.SelectedIndex == 2) maxType = StiMaximumType.Value;
                    else if (control.comboBoxMaximum.SelectedIndex == 3) maxType = StiMaximumType.Maximum;

                    // Same rule as the minimum: unparseable text leaves the maximum at 0.
                    float maxValue = 0;
                    try
                    {
                        maxValue = float.Parse(control.textBoxMaximum.Text);
                    }
                    catch
                    {
                    }

                    // As for filters, the NoColumn placeholder is stored as an empty column name.
                    string colName = control.cbColumnRun.Header.ToString();
                    if (colName == StiWpfDataBuilderEx.NoColumn) colName = string.Empty;

                    var cond = new StiDataBarCondition(colName, brushType, positiveColor, negativeColor, showBorder, positiveBorderColor,
                        negativeBorderColor, direction, minType, value, maxType, maxValue);

                    cond.Tag = control.Tag;

                    conditions.Add(cond);
                }
                #endregion

                #region ColorScaleCondition
                if (item.Tag is StiColorScaleConditionZoneControl)
                {
                    var control = item.Tag as StiColorScaleConditionZoneControl;
                    // Index 0 is the two-color scale; any other index gives the three-color scale.
                    var scaleType = control.comboBoxScaleType.SelectedIndex == 0 ? StiColorScaleType.Color2 : StiColorScaleType.Color3;
                    var minimumColor = StiColorHelper.WpfColorToColor(control.colorBoxMinimum.SelectedColor);
                    var midColor = StiColorHelper.WpfColorToColor(control.colorBoxMid.SelectedColor);
                    var maximumColor = StiColorHelper.WpfColorToColor(control.colorBoxMaximum.SelectedColor);

                    // The color scale list has only three entries, so index 1 is Percent, 2 Value
                    // and anything else Auto.
                    StiMinimumType minType = StiMinimumType.Auto;
                    if (control.comboBoxMinimum.SelectedIndex == 1) minType = StiMinimumType.Percent;
                    else if (control.comboBoxMinimum.SelectedIndex == 2) minType = StiMinimumType.Value;

                    // Unparseable minimum, mid or maximum text leaves that value at 0.
                    float value = 0;
                    try
                    {
                        value = float.Parse(control.textBoxMinimum.Text);
                    }
                    catch
                    {
                    }

                    StiMidType midType = StiMidType.Auto;
                    if (control.comboBoxMid.SelectedIndex == 1) midType = StiMidType.Percent;
                    else if (control.comboBoxMid.SelectedIndex == 2) midType = StiMidType.Value;

                    float midValue = 0;
                    try
                    {
                        midValue = float.Parse(control.textBoxMid.Text);
                    }
                    catch
                    {
                    }

                    StiMaximumType maxType = StiMaximumType.Auto;
                    if (control.comboBoxMaximum.SelectedIndex == 1) maxType = StiMaximumType.Percent;
                    else if (control.comboBoxMaximum.SelectedIndex == 2) maxType = StiMaximumType.Value;

                    float maxValue = 0;
                    try
                    {
                        maxValue = float.Parse(control.textBoxMaximum.Text);
                    }
                    catch
                    {
                    }

                    string colName = control.cbColumnRun.Header.ToString();
                    if (colName == StiWpfDataBuilderEx.NoColumn) colName = string.Empty;

                    var cond = new StiColorScaleCondition(colName, scaleType, minimumColor, midColor, maximumColor,
                        minType, value, midType, midValue, maxType, maxValue);

                    cond.Tag = control.Tag;

                    conditions.Add(cond);
                }
                #endregion

                #region IconSetCondition
                if (item.Tag is StiIconSetConditionZoneControl)
                {
                    var control = item.Tag as StiIconSetConditionZoneControl;

                    // The button's Tag holds the chosen StiIconSet, placed there by
                    // AddLevelIconSetControl; the direct cast throws if it holds anything else.
                    StiIconSet iconSet = (StiIconSet)control.buttonIconSet.Tag;

                    // Alignment indices 0 to 8 run row by row from TopLeft to BottomRight; no
                    // selection keeps MiddleLeft.
                    var contentAlign = ContentAlignment.MiddleLeft;
                    if (control.comboBoxAlignment.SelectedIndex == 0) contentAlign = ContentAlignment.TopLeft;
                    else if (control.comboBoxAlignment.SelectedIndex == 1) contentAlign = ContentAlignment.TopCenter;
                    else if (control.comboBoxAlignment.SelectedIndex == 2) contentAlign = ContentAlignment.TopRight;
                    else if (control.comboBoxAlignment.SelectedIndex == 3) contentAlign = ContentAlignment.MiddleLeft;
                    else if (control.comboBoxAlignment.SelectedIndex == 4) contentAlign = ContentAlignment.MiddleCenter;
                    else if (control.comboBoxAlignment.SelectedIndex == 5) contentAlign = ContentAlignment.MiddleRight;
                    else if (control.comboBoxAlignment.SelectedIndex == 6) contentAlign = ContentAlignment.BottomLeft;
                    else if (control.comboBoxAlignment.SelectedIndex == 7) contentAlign = ContentAlignment.BottomCenter;
                    else if (control.comboBoxAlignment.SelectedIndex == 8) contentAlign = ContentAlignment.BottomRight;

                    // Each of the five rows becomes an icon set item, or null when its panel is
                    // collapsed.
                    var item1 = GetItemFromIconSetControl(control.panelItem1, control.buttonIcon1, control.comboBoxOperation1, control.comboBoxType1, control.textBoxValue1);
                    var item2 = GetItemFromIconSetControl(control.panelItem2, control.buttonIcon2, control.comboBoxOperation2, control.comboBoxType2, control.textBoxValue2);
                    var item3 = GetItemFromIconSetControl(control.panelItem3, control.buttonIcon3, control.comboBoxOperation3, control.comboBoxType3, control.textBoxValue3);
                    var item4 = GetItemFromIconSetControl(control.panelItem4, control.buttonIcon4, control.comboBoxOperation4, control.comboBoxType4, control.textBoxValue4);
                    var item5 = GetItemFromIconSetControl(control.panelItem5, control.buttonIcon5, control.comboBoxOperation5, control.comboBoxType5, control.textBoxValue5);

                    string colName = control.cbColumnRun.Header.ToString();
                    if (colName == StiWpfDataBuilderEx.NoColumn) colName = string.Empty;

                    var cond = new StiIconSetCondition(colName, iconSet, contentAlign, item1, item2, item3, item4, item5);

                    cond.Tag = control.Tag;

                    conditions.Add(cond);
                }
                #endregion
            }
        }

        /// <summary>
        /// Creates one editing control per condition, checking the data bar, color scale and icon
        /// set types first; a multi condition gets one filter row per filter, and every other
        /// condition is cast to StiCondition, which throws for a type that is not one.
        /// </summary>
        public void BuildConditions(StiConditionsCollection conditions)
        {
            foreach (StiBaseCondition cond in conditions)
            {
                #region DataBarCondition
                if (cond is StiDataBarCondition)
                {
                    var dataBarCond = cond as StiDataBarCondition;

                    var column = dataBarCond.Column;
                    var brushType = dataBarCond.BrushType;
                    var positiveColor = dataBarCond.PositiveColor;
                    var negativeColor = dataBarCond.NegativeColor;
                    var showBorder = dataBarCond.ShowBorder;
                    var positiveBorderColor = dataBarCond.PositiveBorderColor;
                    var negativeBorderColor = dataBarCond.NegativeBorderColor;
                    var direction = dataBarCond.Direction;
                    var minimumType = dataBarCond.MinimumType;
                    var minimumValue = dataBarCond.MinimumValue;
                    var maximumType = dataBarCond.MaximumType;
                    var maximumValue = dataBarCond.MaximumValue;
                    // The Tag is passed along so that FillConditions can put it back onto the
                    // rebuilt condition.
                    object tag = dataBarCond.Tag;

                    this.AddLevelDataBar(column, brushType, positiveColor, negativeColor, showBorder,
                        positiveBorderColor, negativeBorderColor, direction, minimumType, minimumValue,
                        maximumType, maximumValue, tag);
                    // Each matched type ends its iteration here so the later StiMultiCondition
                    // check and the StiCondition cast are not reached.
                    continue;
                }
                #endregion

                #region ColorScaleCondition
                if (cond is StiColorScaleCondition)
                {
                    var colorScaleCond = cond as StiColorScaleCondition;

                    var column = colorScaleCond.Column;
                    var scaleType = colorScaleCond.ScaleType;
                    var minimumColor = colorScaleCond.MinimumColor;
                    var midColor = colorScaleCond.MidColor;
                    var maximumColor = colorScaleCond.MaximumColor;
                    var minimumType = colorScaleCond.MinimumType;
                    var minimumValue = colorScaleCond.MinimumValue;
                    var midType = colorScaleCond.MidType;
                    var midValue = colorScaleCond.MidValue;
                    var maximumType = colorScaleCond.MaximumType;
                    var maximumValue = colorScaleCond.MaximumValue;
                    object tag = colorScaleCond.Tag;

                    this.AddLevelColorScale(column, scaleType, minimumColor, midColor, maximumColor,
                        minimumType, minimumValue, midType, midValue, maximumType, maximumValue, tag);
                    continue;
                }
                #endregion

                #region IconSetCondition
                if (cond is StiIconSetCondition)
                {
                    var iconSetCond = cond as StiIconSetCondition;

                    var column = iconSetCond.Column;
                    var iconSet = iconSetCond.IconSet;
                    var contentAlign = iconSetCond.ContentAlignment;
                    var item1 = iconSetCond.IconSetItem1;
                    var item2 = iconSetCond.IconSetItem2;
                    var item3 = iconSetCond.IconSetItem3;
                    var item4 = iconSetCond.IconSetItem4;
                    var item5 = iconSetCond.IconSetItem5;
                    object tag = iconSetCond.Tag;

                    this.AddLevelIconSet(column, iconSet, contentAlign, item1, item2, item3, item4, item5, tag, false);
                    continue;
                }
                #endregion

                if (cond is StiMultiCondition)
                {
                    var multiCond = cond as StiMultiCondition;
                    // The container control is created first and each filter row is attached to it
                    // below.
                    var control = AddLevelHightlightControl(multiCond.TextColor, multiCond.BackColor, multiCond.Font, multiCond.Enabled, multiCond.FilterMode,
                        multiCond.CanAssignExpression, multiCond.AssignExpression, multiCond.Style, multiCond.BorderSides,
                        multiCond.Permissions, multiCond.BreakIfTrue);

                    control.Tag = multiCond.Tag;

                    foreach (StiFilter filter in multiCond.Filters)
                    {
                        var expression = "";
                        var condition = "";
                        var column = "";
                        var value1 = "";
                        var value2 = "";
                        var dataType = "";

                        // Surrounding braces are trimmed before packing, so "{Sum(x)}" becomes
                        // "Sum(x)"; GetFilterCondition adds them back on save.
                        expression = filter.Expression.Trim();
                        if (expression.StartsWith("{", System.StringComparison.InvariantCulture)) expression = expression.Substring(1);
                        if (expression.EndsWith("}", System.StringComparison.InvariantCulture)) expression = expression.Substring(0, expression.Length - 1);
                        expression = StiExpressionPacker.PackExpression(expression, report.Designer.DesignerControl, false);

                        var item = "";

                        // The enum is turned into the same localized caption that
                        // GetFilterCondition compares against; any other value leaves item empty.
                        switch (filter.Item)
                        {
                            case StiFilterItem.Value:
                                item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                                break;

                            case StiFilterItem.Expression:
                                item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                                break;
                        }

                        column = filter.Column;

                        condition = StiFilterHelper.ConvertConditionToString(filter.Condition);

                        value1 = filter.Value1;

                        value2 = filter.Value2;

                        dataType = StiFilterHelper.ConvertDataTypeToString(filter.DataType);

                        expression = StiExpressionPacker.PackExpression(expression, report.Designer.DesignerControl, false);

                        var zoneControl = AddLevelFilterCondition(item, condition, column, value1, value2, dataType, expression);
                        // Both Tag and conditionZoneControl point the row at its container, and
                        // the remove-level handler relies on Tag.
                        zoneControl.Tag = control;
                        zoneControl.conditionZoneControl = control;
                        control.panelConditions.Items.Add(zoneControl);
                    }

                    // Refreshes the container after all rows have been added.
                    control.UpdateStates();
                }
                else
                {
                    var cd = (StiCondition)cond;

                    var textColor = cd.TextColor;
                    var backColor = cd.BackColor;
                    var font = cd.Font;
                    var enabled = cd.Enabled;
                    string item = null;
                    string condition = null;
                    string column = cd.Column;
                    string expression = (string)cd.Expression;
                    string value1 = cd.Value1;
                    string value2 = cd.Value2;
                    string dataType = null;

                    // Trim is called on the cast expression, so a null expression would throw
                    // here.
                    expression = expression.Trim();
                    if (expression.StartsWith("{", System.StringComparison.InvariantCulture)) expression = expression.Substring(1);
                    if (expression.EndsWith("}", System.StringComparison.InvariantCulture)) expression = expression.Substring(0, expression.Length - 1);
                    expression = StiExpressionPacker.PackExpression(expression, report.Designer.DesignerControl, false);

                    switch (cd.Item)
                    {
                        case StiFilterItem.Value:
                            item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                            break;

                        case StiFilterItem.Expression:
                            item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                            break;
                    }

                    condition = StiFilterHelper.ConvertConditionToString(cd.Condition);

                    dataType = StiFilterHelper.ConvertDataTypeToString(cd.DataType);

                    // A single condition becomes a highlight container with one filter row; the
                    // And mode is used because one row needs no combining.
                    this.AddLevelHightlight(item, condition, column, value1, value2, dataType, expression,
                        textColor, backColor, font, enabled, cd.CanAssignExpression, 
                        StiExpressionPacker.PackExpression(cd.AssignExpression, report.Designer.DesignerControl, false),
                        cd.Tag, cd.Style, cd.BorderSides, cd.Permissions, cd.BreakIfTrue);
                }
            }
        }

        /// <summary>
        /// Unchecks the add-condition toggle so its menu closes, then updates the move buttons for
        /// the new list length.
        /// </summary>
        private void ApplyNewItem()
        {
            this.buttonAddCondition.IsChecked = false;
            RefreshButtonStates();
        }

        #region Highlight
        /// <summary>
        /// Adds an empty highlight: Value filter, Equal To, String type, red text on transparent
        /// background in Arial 8, enabled, borders not assigned and every permission flag set.
        /// </summary>
        private void AddLevelHightlight()
        {
            AddLevelHightlight(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), string.Empty, string.Empty, string.Empty,
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty,
                StimulsoftColor.Red, StimulsoftColor.Transparent, new Font("Arial", 8), true, false, string.Empty, null, string.Empty,
                StiConditionBorderSides.NotAssigned,
                StiConditionPermissions.FontName | StiConditionPermissions.FontSize | StiConditionPermissions.FontStyleBold |
                StiConditionPermissions.FontStyleItalic | StiConditionPermissions.FontStyleUnderline | StiConditionPermissions.FontStyleStrikeout |
                StiConditionPermissions.TextColor | StiConditionPermissions.BackColor | StiConditionPermissions.Borders, false);
        }

        /// <summary>
        /// Builds a highlight container control, fills it from the given values and appends its
        /// list entry; filter rows are left to the caller.
        /// </summary>
        private StiConditionZoneControl AddLevelHightlightControl(StimulsoftColor textColor, StimulsoftColor backColor, Font font, bool enabled, StiFilterMode filterMode,
            bool canAssignExpression, string assignExpression, string style,
            StiConditionBorderSides sides, StiConditionPermissions perms, bool breakIfTrue)
        {
            var control = new StiConditionZoneControl(this.report, this.allowExpression, this.component, this);
            // The container's add-level button gets a new filter row through ButtonAddLevelClick,
            // which finds this control through the button's Tag.
            control.toolButtonAddLevel.Click += ButtonAddLevelClick;

            // The sample flag is held while the fields are filled and released right before the
            // single explicit UpdateSample call at the end.
            control.blockUpdateSample = true;

            control.tbTextColor.SelectedColor = StiColorHelper.ColorToWpfColor(textColor);
            control.tbBackColor.SelectedColor = StiColorHelper.ColorToWpfColor(backColor);

            control.SelectedFont = font;
            control.cbFont.SelectedFont = font.Name;
            control.cbFontSize.Text = font.Size.ToString();

            control.cbEnabled.IsChecked = enabled;

            // Font style buttons are set from the bit flags, so a Bold|Italic font checks both
            // buttons.
            control.tbFontStyleBold.IsChecked = (font.Style & System.Drawing.FontStyle.Bold) > 0;
            control.tbFontStyleItalic.IsChecked = (font.Style & System.Drawing.FontStyle.Italic) > 0;
            control.tbFontStyleUnderline.IsChecked = (font.Style & System.Drawing.FontStyle.Underline) > 0;

            control.checkBoxCanAssignExpression.IsChecked = canAssignExpression;
            control.textBoxAssignExpression.Text = assignExpression;

            // All and None are exact matches, while each side button tests its own flag;
            // NotAssigned leaves every border button unchecked.
            control.buttonBordersAll.IsChecked = sides == StiConditionBorderSides.All;
            control.buttonBordersNone.IsChecked = sides == StiConditionBorderSides.None;
            control.buttonBordersLeft.IsChecked = (sides & StiConditionBorderSides.Left) > 0;
            control.buttonBordersRight.IsChecked = (sides & StiConditionBorderSides.Right) > 0;
            control.buttonBordersTop.IsChecked = (sides & StiConditionBorderSides.Top) > 0;
            control.buttonBordersBottom.IsChecked = (sides & StiConditionBorderSides.Bottom) > 0;

            control.buttonItemAllowFontName.IsChecked = (perms & StiConditionPermissions.FontName) > 0;
            control.buttonItemAllowFontSize.IsChecked = (perms & StiConditionPermissions.FontSize) > 0;
            control.buttonItemAllowFontBold.IsChecked = (perms & StiConditionPermissions.FontStyleBold) > 0;
            control.buttonItemAllowFontItalic.IsChecked = (perms & StiConditionPermissions.FontStyleItalic) > 0;
            control.buttonItemAllowFontUnderline.IsChecked = (perms & StiConditionPermissions.FontStyleUnderline) > 0;
            control.buttonItemAllowFontStrikeout.IsChecked = (perms & StiConditionPermissions.FontStyleStrikeout) > 0;
            control.buttonItemAllowTextColor.IsChecked = (perms & StiConditionPermissions.TextColor) > 0;
            control.buttonItemAllowBackColor.IsChecked = (perms & StiConditionPermissions.BackColor) > 0;
            control.buttonItemAllowBorders.IsChecked = (perms & StiConditionPermissions.Borders) > 0;

            // A stored style name is looked up first among the report's styles by plain name, then
            // among the designer's global styles in "##name##" form, matching how FillConditions
            // marks them.
            if (!string.IsNullOrEmpty(style))
            {
                foreach (StiBaseStyle st in report.Styles)
                {
                    if (st.Name == style)
                    {
                        control.SelectedStyle = st;
                        break;
                    }
                }

                if (control.SelectedStyle == null)
                {
                    foreach (StiBaseStyle st in Stimulsoft.Report.StiOptions.Designer.Styles)
                    {
                        if ("##" + st.Name + "##" == style)
                        {
                            control.SelectedStyle = st;
                            break;
                        }
                    }
                }
            }

            control.radioButtonAnd.IsChecked = filterMode == StiFilterMode.And;
            control.radioButtonOr.IsChecked = filterMode == StiFilterMode.Or;

            control.checkBoxBreakIfTrue.IsChecked = breakIfTrue;

            // The list entry is added before the sample is updated, so the new condition appears
            // at the end of the list.
            this.listBoxConditions.Items.Add(control.itemView);

            control.blockUpdateSample = false;

            control.UpdateSample();

            return control;
        }

        /// <summary>
        /// Builds a single-filter highlight: a container plus one filter row attached to it, as
        /// used for plain StiCondition objects.
        /// </summary>
        private void AddLevelHightlight(string item, string condition, string column, string value1, string value2, string dataType, string expression,
            StimulsoftColor textColor, StimulsoftColor backColor, Font font, bool enabled, bool canAssignExpression, string assignExpression, object tag, string style,
            StiConditionBorderSides sides, StiConditionPermissions perms, bool breakIfTrue)
        {
            #region Container
            StiConditionZoneControl control = AddLevelHightlightControl(textColor, backColor, font, enabled, StiFilterMode.And,
                canAssignExpression, assignExpression, style, sides, perms, breakIfTrue);
            control.Tag = tag;
            #endregion

            #region Level
            StiConditionItemZoneControl zoneControl = AddLevelFilterCondition(item, condition, column, value1, value2, dataType, expression);
            zoneControl.Tag = control;
            zoneControl.conditionZoneControl = control;
            control.panelConditions.Items.Add(zoneControl);
            control.UpdateStates();
            #endregion
        }
        #endregion

        #region DataBar
        /// <summary>
        /// Adds a new data bar with a gradient brush, green and red fills with darker borders, no
        /// border shown, default direction, and Auto minimum 0 and maximum 100.
        /// </summary>
        private void AddLevelDataBar()
        {
            this.AddLevelDataBar(string.Empty, Stimulsoft.Report.Components.StiBrushType.Gradient, StimulsoftColor.Green, StimulsoftColor.Red, false,
                StimulsoftColor.DarkGreen, StimulsoftColor.DarkRed, StiDataBarDirection.Default,
                StiMinimumType.Auto, 0, StiMaximumType.Auto, 100, null);
        }

        /// <summary>
        /// Builds a data bar control and its list entry; the combo boxes are filled here so their
        /// indices match the reading code in FillConditions.
        /// </summary>
        private StiDataBarConditionZoneControl AddLevelDataBarControl(string column, Stimulsoft.Report.Components.StiBrushType brushType, StimulsoftColor positiveColor, StimulsoftColor negativeColor, bool showBorder,
            StimulsoftColor positiveBorderColor, StimulsoftColor negativeBorderColor, StiDataBarDirection direction, StiMinimumType minimum, float minimumValue,
            StiMaximumType maximum, float maximumValue, object tag)
        {
            // The control is given the component cast to StiText, which is null for other
            // component types; the data bar button is only enabled for StiText.
            var control = new StiDataBarConditionZoneControl(this.component as StiText, this);
            control.Tag = tag;

            control.comboBoxBrush.Items.Clear();
            control.comboBoxBrush.Items.Add(StiLocalization.Get("Report", "StiSolidBrush"));
            control.comboBoxBrush.Items.Add(StiLocalization.Get("Report", "StiGradientBrush"));
            // Gradient maps to index 1 and every other brush type to index 0, mirroring the read
            // in FillConditions.
            control.comboBoxBrush.SelectedIndex = brushType == Stimulsoft.Report.Components.StiBrushType.Gradient ? 1 : 0;

            control.comboBoxBorders.Items.Clear();
            control.comboBoxBorders.Items.Add(StiLocalization.Get("PropertyEnum", "StiPenStyleNone"));
            control.comboBoxBorders.Items.Add(StiLocalization.Get("PropertyEnum", "StiPenStyleSolid"));
            control.comboBoxBorders.SelectedIndex = showBorder ? 1 : 0;

            control.comboBoxDirection.Items.Clear();
            control.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyMain", "Default"));
            control.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionLeftToRight"));
            control.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionRightToLeft"));
            // Each enum value selects one index; a value not listed leaves the combo box without a
            // selection.
            if (direction == StiDataBarDirection.Default) control.comboBoxDirection.SelectedIndex = 0;
            if (direction == StiDataBarDirection.LeftToRight) control.comboBoxDirection.SelectedIndex = 1;
            if (direction == StiDataBarDirection.RighToLeft) control.comboBoxDirection.SelectedIndex = 2;

            control.comboBoxMinimum.Items.Clear();
            control.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            control.comboBoxMinimum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            control.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            control.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Minimum"));
            if (minimum == StiMinimumType.Auto) control.comboBoxMinimum.SelectedIndex = 0;
            if (minimum == StiMinimumType.Percent) control.comboBoxMinimum.SelectedIndex = 1;
            if (minimum == StiMinimumType.Value) control.comboBoxMinimum.SelectedIndex = 2;
            if (minimum == StiMinimumType.Minimum) control.comboBoxMinimum.SelectedIndex = 3;
            // ToString uses the current culture, the same culture that float.Parse reads with on
            // save.
            control.textBoxMinimum.Text = minimumValue.ToString();

            control.comboBoxMaximum.Items.Clear();
            control.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            control.comboBoxMaximum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            control.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            control.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Maximum"));
            if (maximum == StiMaximumType.Auto) control.comboBoxMaximum.SelectedIndex = 0;
            if (maximum == StiMaximumType.Percent) control.comboBoxMaximum.SelectedIndex = 1;
            if (maximum == StiMaximumType.Value) control.comboBoxMaximum.SelectedIndex = 2;
            if (maximum == StiMaximumType.Maximum) control.comboBoxMaximum.SelectedIndex = 3;
            control.textBoxMaximum.Text = maximumValue.ToString();

            // An empty column is shown as the NoColumn placeholder, which FillConditions turns
            // back into an empty name.
            if (string.IsNullOrEmpty(column))
                column = StiWpfDataBuilderEx.NoColumn;

            control.cbColumnRun.Header = column;

            control.colorBoxPositiveColor.SelectedColor = StiColorHelper.ColorToWpfColor(positiveColor);
            control.colorBoxNegativeColor.SelectedColor = StiColorHelper.ColorToWpfColor(negativeColor);
            control.colorBoxPositiveBorderColor.SelectedColor = StiColorHelper.ColorToWpfColor(positiveBorderColor);
            control.colorBoxNegativeBorderColor.SelectedColor = StiColorHelper.ColorToWpfColor(negativeBorderColor);

            // The tree is built from the report's data, with the current header passed so the
            // builder can relate it to the matching node.
            dataBuilder.BuildTreeView(report, control.treeView, control.cbColumnRun.Header.ToString());
            // Double-clicking a node in this tree calls TreeView_MouseDoubleClick, which writes
            // the column back through the tree's Tag.
            control.treeView.MouseDoubleClick += TreeView_MouseDoubleClick;

            this.listBoxConditions.Items.Add(control.itemView);

            control.UpdateSample();

            return control;
        }

        /// <summary>
        /// Wraps AddLevelDataBarControl and discards the returned control.
        /// </summary>
        private void AddLevelDataBar(string column, Stimulsoft.Report.Components.StiBrushType brushType, StimulsoftColor positiveColor, StimulsoftColor negativeColor, bool showBorder,
            StimulsoftColor positiveBorderColor, StimulsoftColor negativeBorderColor, StiDataBarDirection direction, StiMinimumType minimum, float minimumValue,
            StiMaximumType maximum, float maximumValue, object tag)
        {
            AddLevelDataBarControl(column, brushType, positiveColor, negativeColor, showBorder,
                positiveBorderColor, negativeBorderColor, direction, minimum, minimumValue,
                maximum, maximumValue, tag);
        }

        #endregion

        #region ColorScale
        /// <summary>
        /// Adds a new two-color scale from red to green with yellow as the mid color, and Auto
        /// bounds of 0, 50 and 100.
        /// </summary>
        private void AddLevelColorScale()
        {
            this.AddLevelColorScale(string.Empty, StiColorScaleType.Color2, StimulsoftColor.Red, StimulsoftColor.Yellow, StimulsoftColor.Green,
                StiMinimumType.Auto, 0, StiMidType.Auto, 50, StiMaximumType.Auto, 100, null);
        }

        /// <summary>
        /// Builds a color scale control and its list entry; the three-entry combo boxes must stay
        /// in the order FillConditions reads them.
        /// </summary>
        private StiColorScaleConditionZoneControl AddLevelColorScaleControl(string column, StiColorScaleType scaleType, StimulsoftColor minimumColor, StimulsoftColor midColor, StimulsoftColor maximumColor,
            StiMinimumType minimum, float minimumValue, StiMidType mid, float midValue, StiMaximumType maximum, float maximumValue, object tag)
        {
            var control = new StiColorScaleConditionZoneControl(this);
            control.Tag = tag;

            control.comboBoxScaleType.Items.Clear();
            control.comboBoxScaleType.Items.Add(StiLocalization.Get("PropertyEnum", "StiColorScaleTypeColor2"));
            control.comboBoxScaleType.Items.Add(StiLocalization.Get("PropertyEnum", "StiColorScaleTypeColor3"));
            control.comboBoxScaleType.SelectedIndex = scaleType == StiColorScaleType.Color2 ? 0 : 1;

            control.comboBoxMinimum.Items.Clear();
            control.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            control.comboBoxMinimum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            control.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            if (minimum == StiMinimumType.Auto) control.comboBoxMinimum.SelectedIndex = 0;
            if (minimum == StiMinimumType.Percent) control.comboBoxMinimum.SelectedIndex = 1;
            if (minimum == StiMinimumType.Value) control.comboBoxMinimum.SelectedIndex = 2;
            control.textBoxMinimum.Text = minimumValue.ToString();

            control.colorBoxMinimum.SelectedColor = StiColorHelper.ColorToWpfColor(minimumColor);

            control.comboBoxMid.Items.Clear();
            control.comboBoxMid.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            control.comboBoxMid.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            control.comboBoxMid.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            if (mid == StiMidType.Auto) control.comboBoxMid.SelectedIndex = 0;
            if (mid == StiMidType.Percent) control.comboBoxMid.SelectedIndex = 1;
            if (mid == StiMidType.Value) control.comboBoxMid.SelectedIndex = 2;
            control.textBoxMid.Text = midValue.ToString();

            control.colorBoxMid.SelectedColor = StiColorHelper.ColorToWpfColor(midColor);

            control.comboBoxMaximum.Items.Clear();
            control.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            control.comboBoxMaximum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            control.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            if (maximum == StiMaximumType.Auto) control.comboBoxMaximum.SelectedIndex = 0;
            if (maximum == StiMaximumType.Percent) control.comboBoxMaximum.SelectedIndex = 1;
            if (maximum == StiMaximumType.Value) control.comboBoxMaximum.SelectedIndex = 2;
            control.textBoxMaximum.Text = maximumValue.ToString();

            control.colorBoxMaximum.SelectedColor = StiColorHelper.ColorToWpfColor(maximumColor);

            if (string.IsNullOrEmpty(column))
                column = StiWpfDataBuilderEx.NoColumn;

            control.cbColumnRun.Header = column;

            dataBuilder.BuildTreeView(report, control.treeView, control.cbColumnRun.Header.ToString());
            control.treeView.MouseDoubleClick += TreeView_MouseDoubleClick;

            this.listBoxConditions.Items.Add(control.itemView);

            control.UpdateSample();

            return control;
        }

        /// <summary>
        /// Wraps AddLevelColorScaleControl and discards the returned control.
        /// </summary>
        private void AddLevelColorScale(string column, StiColorScaleType scaleType, StimulsoftColor minimumColor, StimulsoftColor midColor, StimulsoftColor maximumColor,
            StiMinimumType minimum, float minimumValue, StiMidType mid, float midValue, StiMaximumType maximum, float maximumValue, object tag)
        {
            AddLevelColorScaleControl(column, scaleType, minimumColor, midColor, maximumColor,
                minimum, minimumValue, mid, midValue, maximum, maximumValue, tag);
        }
        #endregion

        #region IconSet
        /// <summary>
        /// Adds a new icon set with five placeholder items and asks for the ArrowsColored4 set to
        /// be applied to it.
        /// </summary>
        private void AddLevelIconSet()
        {
            this.AddLevelIconSet(string.Empty, StiIconSet.None, ContentAlignment.MiddleLeft,
              new StiIconSetItem(StiIcon.None, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percent, 0),
              new StiIconSetItem(StiIcon.None, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percent, 0),
              new StiIconSetItem(StiIcon.None, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percent, 0),
              new StiIconSetItem(StiIcon.None, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percent, 0),
              new StiIconSetItem(StiIcon.None, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percent, 0),
              null, true);
        }

        /// <summary>
        /// Builds an icon set control, fills its alignment list and five item rows, and appends its
        /// list entry; applyDefault applies the ArrowsColored4 set before the entry is added.
        /// </summary>
        private StiIconSetConditionZoneControl AddLevelIconSetControl(string column, StiIconSet iconSet, ContentAlignment contentAlignment,
            StiIconSetItem item1, StiIconSetItem item2, StiIconSetItem item3, StiIconSetItem item4, StiIconSetItem item5, object tag, bool applyDefault)
        {
            var control = new StiIconSetConditionZoneControl(this);
            control.Tag = tag;

            // The Tag keeps the enum value for saving and the Header shows its picture.
            control.buttonIconSet.Tag = iconSet;
            control.buttonIconSet.Header = control.GetIconSet(iconSet);

            control.comboBoxAlignment.Items.Clear();
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"));
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"));
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"));
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"));
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"));
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"));
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"));
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"));
            control.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"));

            // Alignment maps to the same 0 to 8 order as the list above; a value not listed leaves
            // no selection.
            if (contentAlignment == ContentAlignment.TopLeft) control.comboBoxAlignment.SelectedIndex = 0;
            else if (contentAlignment == ContentAlignment.TopCenter) control.comboBoxAlignment.SelectedIndex = 1;
            else if (contentAlignment == ContentAlignment.TopRight) control.comboBoxAlignment.SelectedIndex = 2;
            else if (contentAlignment == ContentAlignment.MiddleLeft) control.comboBoxAlignment.SelectedIndex = 3;
            else if (contentAlignment == ContentAlignment.MiddleCenter) control.comboBoxAlignment.SelectedIndex = 4;
            else if (contentAlignment == ContentAlignment.MiddleRight) control.comboBoxAlignment.SelectedIndex = 5;
            else if (contentAlignment == ContentAlignment.BottomLeft) control.comboBoxAlignment.SelectedIndex = 6;
            else if (contentAlignment == ContentAlignment.BottomCenter) control.comboBoxAlignment.SelectedIndex = 7;
            else if (contentAlignment == ContentAlignment.BottomRight) control.comboBoxAlignment.SelectedIndex = 8;

            // Each row is filled from its item, and a null item collapses the row so it is saved
            // back as null.
            SetItemToIconSetControl(item1, control.panelItem1, control.buttonIcon1, control.comboBoxOperation1, control.comboBoxType1, control.textBoxValue1);
            SetItemToIconSetControl(item2, control.panelItem2, control.buttonIcon2, control.comboBoxOperation2, control.comboBoxType2, control.textBoxValue2);
            SetItemToIconSetControl(item3, control.panelItem3, control.buttonIcon3, control.comboBoxOperation3, control.comboBoxType3, control.textBoxValue3);
            SetItemToIconSetControl(item4, control.panelItem4, control.buttonIcon4, control.comboBoxOperation4, control.comboBoxType4, control.textBoxValue4);
            SetItemToIconSetControl(item5, control.panelItem5, control.buttonIcon5, control.comboBoxOperation5, control.comboBoxType5, control.textBoxValue5);

            if (string.IsNullOrEmpty(column))
                column = StiWpfDataBuilderEx.NoColumn;

            control.cbColumnRun.Header = column;

            dataBuilder.BuildTreeView(report, control.treeView, control.cbColumnRun.Header.ToString());
            control.treeView.MouseDoubleClick += TreeView_MouseDoubleClick;

            if (applyDefault)
            {
                control.ApplyIconSet(StiIconSet.ArrowsColored4);
            }

            this.listBoxConditions.Items.Add(control.itemView);

            return control;
        }

        /// <summary>
        /// Shows one icon set item in its row, or resets and collapses the row when the item is
        /// null.
        /// </summary>
        private void SetItemToIconSetControl(StiIconSetItem item, Panel panel, DropDownButtonBase buttonIcon, StiComboBox comboBoxOperation, StiComboBox comboBoxType, TextBox textBoxValue)
        {
            if (item != null)
            {
                buttonIcon.Tag = item.Icon;
                buttonIcon.Header = StiWpfIconSetHelper.GetImage(item.Icon);

                // MoreThanOrEqual is index 1 and every other operation index 0, mirroring
                // GetItemFromIconSetControl.
                comboBoxOperation.SelectedIndex = item.Operation == StiIconSetOperation.MoreThanOrEqual ? 1 : 0;
                // The type list is refilled here so that indices 0 (Percent) and 1 (Value) line up
                // with the reading code.
                comboBoxType.Items.Clear();
                comboBoxType.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
                comboBoxType.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
                comboBoxType.SelectedIndex = item.ValueType == StiIconSetValueType.Percent ? 0 : 1;

                textBoxValue.Text = item.Value.ToString();
                panel.Visibility = Visibility.Visible;
            }
            else
            {
                // A null item leaves the row reset to no icon, the first operation, the first type
                // and value "0", then hidden.
                buttonIcon.Tag = StiIcon.None;
                buttonIcon.Header = null;

                comboBoxOperation.SelectedIndex = 0;
                comboBoxType.SelectedIndex = 0;
                textBoxValue.Text = "0";
                panel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reads one row back into an icon set item; a collapsed row gives null.
        /// </summary>
        private StiIconSetItem GetItemFromIconSetControl(Panel panel, DropDownButtonBase buttonIcon, StiComboBox comboBoxOperation, StiComboBox comboBoxType, StiTextBox textBoxValue)
        {
            if (panel.Visibility == Visibility.Collapsed) return null;

            // The icon comes from the button's Tag, so the cast expects a StiIcon there; index 0
            // is MoreThan and 0 is Percent.
            var item = new StiIconSetItem
            {
                Icon = (StiIcon)buttonIcon.Tag,
                Operation = comboBoxOperation.SelectedIndex == 0 ? StiIconSetOperation.MoreThan : StiIconSetOperation.MoreThanOrEqual,
                ValueType = comboBoxType.SelectedIndex == 0 ? StiIconSetValueType.Percent : StiIconSetValueType.Value
            };

            float value;
            // TryParse keeps text like "abc" from throwing; in that case the item keeps the value
            // it was created with.
            if (float.TryParse(textBoxValue.Text, out value))
            {
                item.Value = value;
            }

            return item;
        }

        /// <summary>
        /// Adds an icon set through AddLevelIconSetControl, applies the default set afterwards when
        /// asked, and adds the list entry only if it is not already in the list.
        /// </summary>
        private void AddLevelIconSet(string column, StiIconSet iconSet, ContentAlignment contentAlignment,
            StiIconSetItem item1, StiIconSetItem item2, StiIconSetItem item3, StiIconSetItem item4, StiIconSetItem item5, object tag, bool applyDefault)
        {
            var control = AddLevelIconSetControl(column, iconSet, contentAlignment, item1, item2, item3, item4, item5, tag, false);

            if (applyDefault)
            {
                control.ApplyIconSet(StiIconSet.ArrowsColored4);
            }

            if (!this.listBoxConditions.Items.Contains(control.itemView))
            {
                this.listBoxConditions.Items.Add(control.itemView);
            }
        }
        #endregion

        /// <summary>
        /// Builds one filter row with all its choice lists filled, sets the given texts, wires its
        /// remove button and fills its column tree; the caller attaches it to a container.
        /// </summary>
        private StiConditionItemZoneControl AddLevelFilterCondition(string item, string condition, string column, string value1, string value2, string dataType, string expression)
        {
            #region ConditionItem
            var zoneControl = new StiConditionItemZoneControl(report);

            zoneControl.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            zoneControl.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            // The kind is set by text, so it must equal one of the two localized captions added
            // above to be selected.
            zoneControl.comboBoxItem.Text = item;

            if (string.IsNullOrEmpty(column))
                column = StiWpfDataBuilderEx.NoColumn;

            zoneControl.comboBoxColumnRun.Header = column;

            zoneControl.textBoxExpression.Text = expression;

            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull"));
            zoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"));
            // Like the kind, the condition is matched by its localized caption.
            zoneControl.comboBoxCondition.Text = condition;

            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));
            zoneControl.comboBoxDataType.Text = dataType;

            // Date values go into the date boxes while the WinForms application culture is set to
            // the English culture, and any exception from them is swallowed.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                System.Globalization.CultureInfo prevCulture = System.Windows.Forms.Application.CurrentCulture;

                try
                {
                    System.Windows.Forms.Application.CurrentCulture = StiCultureInfo.GetEN(false);
                    zoneControl.textBoxValue1.Text = value1;
                    zoneControl.textBoxValue2.Text = value2;
                }
                catch
                {
                }
                finally
                {
                    // The finally block restores the earlier culture whether or not the assignment
                    // threw.
                    System.Windows.Forms.Application.CurrentCulture = prevCulture;
                }
            }
            else
            {
                // The first value is written both to the text box and the Boolean combo box, so
                // whichever one the row shows for its type already holds it.
                zoneControl.tbValue1.Text = value1;
                zoneControl.comboBoxBoolean.Text = value1;
                zoneControl.tbValue2.Text = value2;
            }

            zoneControl.buttonRemoveLevel.Click += ButtonRemoveLevelClick;
            // The remove button's Tag points at its own row, which ButtonRemoveLevelClick uses to
            // find and remove it.
            zoneControl.buttonRemoveLevel.Tag = zoneControl;
            #endregion

            dataBuilder.BuildTreeView(report, zoneControl.treeView, zoneControl.comboBoxColumnRun.Header.ToString());
            zoneControl.treeView.MouseDoubleClick += TreeView_MouseDoubleClick;

            return zoneControl;
        }
        #endregion

        #region Handlers
        private void ListBoxConditions_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            RefreshButtonStates();
        }

        /// <summary>
        /// Writes the double-clicked tree node into the control that owns the tree: a data column
        /// node gives its path with alias, any other node gives the NoColumn placeholder.
        /// </summary>
        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var treeView = sender as StiTreeView;
            var item = treeView.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                string colStr = StiWpfDataBuilderEx.NoColumn;

                if (item.Tag is StiDataColumn)
                {
                    colStr = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(item);
                }

                // The tree's Tag must hold the owning control; a null selected-item check guards
                // only the node, not this cast.
                var control = treeView.Tag as IStiConditionZoneControl;
                control.SetTextColumn(colStr);
            }
        }

        /// <summary>
        /// Escape closes the window the same way Cancel does, and is marked handled so it goes no
        /// further.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Stores the window's position and size, passing a fallback size to the helper.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }

        /// <summary>
        /// Adds a blank filter row (Value, Equal To, String) to the highlight container whose
        /// add-level button was clicked; that button's Tag must hold the container.
        /// </summary>
        private void ButtonAddLevelClick(object sender, RoutedEventArgs e)
        {
            #region ConditionItem
            StiConditionItemZoneControl condControl = this.AddLevelFilterCondition(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), string.Empty, string.Empty, string.Empty,
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);
            #endregion

            var control = ((Button)sender).Tag as StiConditionZoneControl;
            control.panelConditions.Items.Add(condControl);
            condControl.Tag = control;
            control.UpdateStates();
        }

        /// <summary>
        /// Finds the row from the button's Tag and its container from the row's Tag, then removes
        /// the row from that container.
        /// </summary>
        private void ButtonRemoveLevelClick(object sender, System.EventArgs e)
        {
            StiConditionItemZoneControl zoneControl = ((Button)sender).Tag as StiConditionItemZoneControl;
            StiConditionZoneControl control = zoneControl.Tag as StiConditionZoneControl;
            control.panelConditions.Items.Remove(zoneControl);
        }

        /// <summary>
        /// Saves an undo point first, so undo returns the conditions as they were before this
        /// write, then rebuilds the collection and refreshes the designer.
        /// </summary>
        private void ButtonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.component.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Conditions"), true);
            FillConditions(this.conditions);
            StiWpfDesignerUpdate.Update(this.component.Report.Designer.DesignerControl as StiWpfDesignerControl);

            // For a window opened with ShowDialog, setting DialogResult to true closes it and
            // reports success to the caller.
            DialogResult = true;
        }

        /// <summary>
        /// Moves the selected entry up one place by removing it and inserting it one index lower,
        /// for example from 2 to 1, then keeps it selected.
        /// </summary>
        private void ButtonMoveUpClick(object sender, RoutedEventArgs e)
        {
            var index = this.listBoxConditions.SelectedIndex;

            if (index > 0)
            {
                var selId = index;
                var item = this.listBoxConditions.Items[selId] as StiListBoxItemWithDelete;

                this.listBoxConditions.Items.RemoveAt(selId);
                selId--;
                this.listBoxConditions.Items.Insert(selId, item);
                this.listBoxConditions.SelectedIndex = selId;

                RefreshButtonStates();
            }
        }

        /// <summary>
        /// Moves the selected entry down one place; it needs a selection that is not the last
        /// entry, for example index 1 of 3 becomes 2.
        /// </summary>
        private void ButtonMoveDownClick(object sender, RoutedEventArgs e)
        {
            var index = this.listBoxConditions.SelectedIndex;

            if (index >= 0 && index < this.listBoxConditions.Items.Count - 1 && this.listBoxConditions.Items.Count > 1)
            {
                var item = this.listBoxConditions.Items[index] as StiListBoxItemWithDelete;

                this.listBoxConditions.Items.RemoveAt(index);
                index++;
                this.listBoxConditions.Items.Insert(index, item);
                this.listBoxConditions.SelectedIndex = index;

                RefreshButtonStates();
            }
        }

        /// <summary>
        /// Closes without calling FillConditions, so the passed collection stays as it was.
        /// </summary>
        private void ButtonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each add handler appends a new condition with defaults and then closes the add menu
        /// through ApplyNewItem.
        /// </summary>
        private void ButtonHightlightClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.AddLevelHightlight();
            ApplyNewItem();
        }

        private void ButtonDataBarClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.AddLevelDataBar();
            ApplyNewItem();
        }

        private void ButtonColorScaleClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.AddLevelColorScale();
            ApplyNewItem();
        }

        private void ButtonIconSetClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.AddLevelIconSet();
            ApplyNewItem();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Sets up the editor for a report, the conditions collection to edit and the component
        /// that owns it.
        /// </summary>
        public StiConditionsEditorWindow(StiReport report, StiConditionsCollection conditions, StiComponent component)
        {
            InitializeComponent();
            // In the XAML designer only the generated layout is built; none of the setup below
            // runs.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = Help.StiHelpProvider.Report.ConditionalFormatting;

            Name = StiWindowHelper.GetName(this);

            // These fields must be set before BuildConditions, because the control builders read
            // report, component and allowExpression.
            this.report = report;
            this.conditions = conditions;
            this.component = component;
            this.allowExpression = component is StiText;
            Localize();

            // Restores the saved position and size, using 700 by 400 as the fallback.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(700, 400), true);

            InitImage();
            // Loads the existing conditions into the list before the button states are computed.
            BuildConditions(conditions);

            // Data bar, color scale and icon set can only be added for a text component.
            this.buttonItemDataBar.IsEnabled = allowExpression;
            this.buttonItemColorScale.IsEnabled = allowExpression;
            this.buttonItemIconSet.IsEnabled = allowExpression;

            RefreshButtonStates();
        }
        #endregion
    }
}
