/*
 * Runs a dialog for editing a component's conditional-formatting rules: highlight conditions with
 * one or several filters, data bars, color scales and icon sets. The constructor clones the
 * incoming collection into a working list. That list stays index-aligned with listBoxConditions.
 * Selecting a row builds a type-specific zone control in presenterConditions from that row's
 * condition, and leaving the row calls the control's Save, which writes a new condition back into
 * the same slot. Add, remove and move handlers change both lists together, and the Lock flag mutes
 * selection handling while they work. OK saves the open editor, records an undo step, marks the
 * report modified and sets DialogResult; the edited list is exposed through Conditions.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Report.Design;
using Color = System.Drawing.Color;
using ContentAlignment = System.Drawing.ContentAlignment;
using StiBrushType = Stimulsoft.Report.Components.StiBrushType;
using StiTextBox = Stimulsoft.Report.Wpf.ControlsV2.StiTextBox;
using DropDownButton = Stimulsoft.Report.Wpf.ControlsV2.DropDownButton;

namespace ObtaFen.Components
{
    public sealed partial class StiCloudConditionsEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Designer that hosts the report. ButtonOK_Click records an undo step on it and refreshes
        /// it, and each filter row created by AddLevelFilterCondition receives it.
        /// </summary>
        internal StiDesignerControl designerControl;
        /// <summary>
        /// Report being edited. Its Styles are searched when a highlight condition's style is
        /// restored, and its designer control is passed to the expression packer when expressions
        /// are shown in the editors.
        /// </summary>
        internal StiReport report;
        /// <summary>
        /// Component whose conditions are edited. Only a StiText enables expressions and the data
        /// bar, color scale and icon set add buttons, and the data bar editor receives it cast to
        /// StiText.
        /// </summary>
        internal StiComponent component;
        /// <summary>
        /// Created once in the constructor and kept for the window's lifetime. Its static NoColumn
        /// placeholder and column-path helper are used throughout this class.
        /// </summary>
        internal StiCloudDataBuilderEx dataBuilder;

        /// <summary>
        /// Set by ButtonRemove_Click and the move handlers while they change the list box. While it
        /// is set, ListBoxConditions_SelectionChanged returns at once instead of saving the current
        /// editor and rebuilding it mid-change.
        /// </summary>
        private bool Lock = false;
        /// <summary>
        /// True only when the component is a StiText. It is passed to every highlight zone control
        /// and exposed through AllowExpression.
        /// </summary>
        private bool allowExpression;
        /// <summary>
        /// Working list filled in the constructor with Clone results of the caller's conditions.
        /// Entry i always belongs to listBoxConditions.Items[i]: every add, remove, move and
        /// rebuild below changes both lists at the same position, and the selection handler depends
        /// on that.
        /// </summary>
        private StiConditionsCollection conditions;
        #endregion

        #region Methods
        /// <summary>
        /// Renumbers every row after a remove or move. Child index 1 of each row's StackPanel is
        /// the number TextBlock because CreateContent adds the image, then the number, then the
        /// caption; changing that order breaks this cast. Example: after removing the second of
        /// three rows, the remaining rows read "1. " and "2. ".
        /// </summary>
        private void UpdateNumbers()
        {
            var number = 1;
            foreach (ListBoxItem item in this.listBoxConditions.Items)
            {
                var stackPanel = (StackPanel)item.Content;
                var textBlock = (TextBlock)stackPanel.Children[1];
                textBlock.Text = number.ToString() + ". ";
                number++;
            }
        }

        /// <summary>
        /// Builds the content of one list row: icon, running number and caption. The number is
        /// Items.Count + 1 read before the caller adds the row, so with two rows already listed the
        /// new row shows "3. ". BuildConditions clears the list first, so rebuilt rows count from
        /// 1. The panel ignores hit testing, so clicks reach the list box item beneath it.
        /// </summary>
        private StackPanel CreateContent(string text, Image image)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal, IsHitTestVisible = false };
            var panelContent = panel;
            image.Margin = new Thickness(4, 0, 4, 0);
            var textBlockNumber = new TextBlock
            {
                Text = (this.listBoxConditions.Items.Count + 1).ToString() + ". ",
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(2, 0, 2, 0),
            };

            var textBlockText = new TextBlock
            {
                Text = text,
                VerticalAlignment = VerticalAlignment.Center,
            };

            panelContent.Children.Add(image);
            panelContent.Children.Add(textBlockNumber);
            panelContent.Children.Add(textBlockText);

            return panelContent;
        }

        /// <summary>
        /// Appends a default highlight condition to both the working list and the list box, then
        /// selects it. The default compares Value EqualTo an empty string of type String, with red
        /// text on a transparent background in Arial 8, enabled. The selection change saves the
        /// editor that was open and builds a StiConditionZoneControl for the new entry through
        /// BuildCondition.
        /// </summary>
        private void AddLevelHightlightItem()
        {
            var mc = new StiCondition(StiFilterItem.Value, string.Empty, StiFilterCondition.EqualTo, string.Empty, string.Empty, StiFilterDataType.String, StiExpressionPacker.UnPackExpression(string.Empty, report.Designer.DesignerControl, false),
                Color.Red, Color.Transparent, new System.Drawing.Font("Arial", 8), true, false, string.Empty);
            // Borders start unassigned and Permissions start at All, so the permission toggles set
            // in AddLevelHightlightControl open checked for a new highlight.
            mc.BorderSides = StiConditionBorderSides.NotAssigned;
            mc.Permissions = StiConditionPermissions.All;
            mc.Style = string.Empty;
            mc.Tag = null;

            var listBoxItem = new StiListBoxItem()
            {
                Height = 26,
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = CreateContent(
                    StiLocalization.Get("PropertyMain", "HighlightCondition"),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Conditions.SmallHighlight())
                ),
                Padding = new Thickness(4, 0, 0, 0),
                Tag = mc
            };

            // Condition and row go to the same position to keep the lists index-aligned.
            // SelectedIndex is set last, so the selection handler finds the new condition at the
            // selected index.
            this.conditions.Add(mc);
            this.listBoxConditions.Items.Add(listBoxItem);
            this.listBoxConditions.SelectedIndex = this.listBoxConditions.Items.Count - 1;
        }

        /// <summary>
        /// Builds the editor for a single-filter StiCondition: the formatting panel from
        /// AddLevelHightlightControl plus one filter row. The row's conditionZoneControl
        /// back-reference lets ButtonRemoveLevel_Click find the panel to remove the row from.
        /// UpdateStates runs only after the row is in the panel.
        /// </summary>
        private StiConditionZoneControl AddLevelHightlight(string item, string condition, string column, string value1, string value2, string dataType, string expression,
            Color textColor, Color backColor, System.Drawing.Font font, bool enabled, bool canAssignExpression, string assignExpression, object tag, string style, StiConditionBorderSides sides, StiConditionPermissions perms, bool breakIfTrue)
        {
            // The filter mode is fixed to And here; only the multi-condition branch of
            // BuildCondition passes a stored mode.
            var conditionZoneControl = AddLevelHightlightControl(textColor, backColor, font, enabled, StiFilterMode.And, canAssignExpression, assignExpression, style, sides, perms, breakIfTrue);
            conditionZoneControl.Tag = tag;
            var item1 = AddLevelFilterCondition(item, condition, column, value1, value2, dataType, expression);
            item1.conditionZoneControl = conditionZoneControl;
            conditionZoneControl.panelConditions.Children.Add(item1);

            conditionZoneControl.UpdateStates();
            return conditionZoneControl;
        }

        /// <summary>
        /// Creates the highlight editor and copies the stored values into its controls: colors,
        /// font, enabled flag, expression assignment, permissions, style, filter mode and break
        /// flag. It then shows the editor in presenterConditions. blockUpdateSample stays true
        /// while the fields are filled and is cleared just before one explicit UpdateSample call at
        /// the end.
        /// </summary>
        private StiConditionZoneControl AddLevelHightlightControl(Color textColor, Color backColor, System.Drawing.Font font, bool enabled, StiFilterMode filterMode, bool canAssignExpression, string assignExpression, string style,
            StiConditionBorderSides sides, StiConditionPermissions perms, bool breakIfTrue)
        {
            var conditionZoneControl = new StiConditionZoneControl(this, this.report, this.allowExpression, this.component, sides);
            // ButtonAddLevel_Click reads the zone control from the clicked button's Tag, so that
            // Tag must hold this control.
            conditionZoneControl.toolButtonAddLevel.Click += new RoutedEventHandler(ButtonAddLevel_Click);

            conditionZoneControl.blockUpdateSample = true;
            conditionZoneControl.buttonTextColor.SelectedColor = StiColorHelper.ColorToWpfColor(textColor);
            conditionZoneControl.buttonBackColor.SelectedColor = StiColorHelper.ColorToWpfColor(backColor);

            conditionZoneControl.SelectedFont = font;
            conditionZoneControl.cbFont.SelectedFont = font.Name;
            conditionZoneControl.cbFontSize.Text = font.Size.ToString();

            conditionZoneControl.cbEnabled.IsChecked = enabled;
            // Each font style button is checked when its flag is set in the combined
            // System.Drawing.FontStyle value. For a Bold|Italic font, Bold and Italic are checked
            // and Underline is not.
            conditionZoneControl.buttonFontStyleBold.IsChecked = (font.Style & System.Drawing.FontStyle.Bold) > 0;
            conditionZoneControl.buttonFontStyleItalic.IsChecked = (font.Style & System.Drawing.FontStyle.Italic) > 0;
            conditionZoneControl.buttonFontStyleUnderline.IsChecked = (font.Style & System.Drawing.FontStyle.Underline) > 0;

            conditionZoneControl.checkBoxCanAssignExpression.IsChecked = canAssignExpression;
            conditionZoneControl.textBoxAssignExpression.Text = assignExpression;

            // Each toggle tests one flag of the StiConditionPermissions bit set. A value holding
            // only TextColor and BackColor checks those two toggles and leaves the font and border
            // toggles unchecked.
            conditionZoneControl.buttonItemAllowFontName.IsChecked = (perms & StiConditionPermissions.FontName) > 0;
            conditionZoneControl.buttonItemAllowFontSize.IsChecked = (perms & StiConditionPermissions.FontSize) > 0;
            conditionZoneControl.buttonItemAllowFontBold.IsChecked = (perms & StiConditionPermissions.FontBold) > 0;
            conditionZoneControl.buttonItemAllowFontItalic.IsChecked = (perms & StiConditionPermissions.FontItalic) > 0;
            conditionZoneControl.buttonItemAllowFontUnderline.IsChecked = (perms & StiConditionPermissions.FontUnderline) > 0;
            conditionZoneControl.buttonItemAllowFontStrikeout.IsChecked = (perms & StiConditionPermissions.FontStrikeout) > 0;
            conditionZoneControl.buttonItemAllowTextColor.IsChecked = (perms & StiConditionPermissions.TextColor) > 0;
            conditionZoneControl.buttonItemAllowBackColor.IsChecked = (perms & StiConditionPermissions.BackColor) > 0;
            conditionZoneControl.buttonItemAllowBorders.IsChecked = (perms & StiConditionPermissions.Borders) > 0;

            // A non-empty style name is first matched by exact name against the report's own
            // styles. Only when none matches are the designer's global styles tried. An unmatched
            // name leaves SelectedStyle as the new control had it.
            if (!string.IsNullOrEmpty(style))
            {
                foreach (StiBaseStyle _style in report.Styles)
                {
                    if (_style.Name == style)
                    {
                        conditionZoneControl.SelectedStyle = _style;
                        break;
                    }
                }
                if (conditionZoneControl.SelectedStyle == null)
                {
                    foreach (StiBaseStyle _style in StiOptions.Designer.Styles)
                    {
                        // Global styles are stored wrapped in double hashes, so a global style
                        // named Accent matches only the stored string "##Accent##", not "Accent".
                        if ($"##{_style.Name}##" == style)
                        {
                            conditionZoneControl.SelectedStyle = _style;
                            break;
                        }
                    }
                }
            }

            // The two radio buttons mirror the stored filter mode; a mode equal to And checks only
            // the first, Or checks only the second.
            conditionZoneControl.radioButtonAnd.IsChecked = filterMode == StiFilterMode.And;
            conditionZoneControl.radioButtonOr.IsChecked = filterMode == StiFilterMode.Or;
            conditionZoneControl.checkBoxBreakIfTrue.IsChecked = breakIfTrue;

            // Placing the control in presenterConditions makes it the editor that the selection
            // handler and ButtonOK_Click later read and save.
            this.presenterConditions.Content = conditionZoneControl;

            conditionZoneControl.blockUpdateSample = false;
            conditionZoneControl.UpdateSample();
            return conditionZoneControl;
        }

        /// <summary>
        /// Appends a default data bar with an empty column. It uses a gradient brush with green
        /// positive and red negative fills, and the border is off, with dark green and dark red
        /// border colors kept. Direction is default, with an automatic minimum of 0 and maximum of
        /// 100. As with the other Add*Item methods, the entry goes into both lists and is selected,
        /// so the selection handler builds its editor.
        /// </summary>
        private void AddLevelDataBarItem()
        {
            var mc = new StiDataBarCondition(string.Empty,
                StiBrushType.Gradient, Color.Green, Color.Red, false, Color.DarkGreen, Color.DarkRed, StiDataBarDirection.Default, StiMinimumType.Auto, 0, StiMaximumType.Auto, 100);
            mc.Tag = null;

            var listBoxItem = new StiListBoxItem()
            {
                Height = 26,
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = CreateContent(
                    StiLocalization.Get("PropertyMain", "DataBarCondition"),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Conditions.SmallDataBar())
                ),
                Padding = new Thickness(4, 0, 0, 0),
                Tag = mc
            };

            this.conditions.Add(mc);
            this.listBoxConditions.Items.Add(listBoxItem);
            this.listBoxConditions.SelectedIndex = this.listBoxConditions.Items.Count - 1;
        }

        /// <summary>
        /// Creates the data bar editor and fills its combo boxes with localized choices whose
        /// positions carry the meaning. Brush is 0 solid, 1 gradient; border is 0 none, 1 solid;
        /// direction is 0 default, 1 left-to-right, 2 right-to-left. Minimum and maximum are 0
        /// auto, 1 percentage, 2 value, 3 minimum or maximum. Reordering these items changes which
        /// enum value each index stands for in this method.
        /// </summary>
        private StiDataBarConditionZoneControl AddLevelDataBarControl(string column, StiBrushType brushType, Color positiveColor, Color negativeColor, bool showBorder, Color positiveBorderColor, Color negativeBorderColor,
            StiDataBarDirection direction, StiMinimumType minimum, float minimumValue, StiMaximumType maximum, float maximumValue, object tag)
        {
            // component as StiText yields null for other component types; the constructor disables
            // adding new data bars for those components.
            var conditionZoneControl = new StiDataBarConditionZoneControl(this.component as StiText, this);
            conditionZoneControl.Tag = tag;

            conditionZoneControl.comboBoxBrush.Items.Clear();
            conditionZoneControl.comboBoxBrush.Items.Add(StiLocalization.Get("Report", "StiSolidBrush"));
            conditionZoneControl.comboBoxBrush.Items.Add(StiLocalization.Get("Report", "StiGradientBrush"));
            conditionZoneControl.comboBoxBrush.SelectedIndex = brushType == StiBrushType.Gradient ? 1 : 0;

            conditionZoneControl.comboBoxBorders.Items.Clear();
            conditionZoneControl.comboBoxBorders.Items.Add(StiLocalization.Get("PropertyEnum", "StiPenStyleNone"));
            conditionZoneControl.comboBoxBorders.Items.Add(StiLocalization.Get("PropertyEnum", "StiPenStyleSolid"));
            conditionZoneControl.comboBoxBorders.SelectedIndex = showBorder ? 1 : 0;

            conditionZoneControl.comboBoxDirection.Items.Clear();
            conditionZoneControl.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyMain", "Default"));
            conditionZoneControl.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionLeftToRight"));
            conditionZoneControl.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionRightToLeft"));
            // Separate checks pick the index. A direction matching none of them leaves the
            // selection as Items.Clear left it.
            if (direction == StiDataBarDirection.Default)
            {
                conditionZoneControl.comboBoxDirection.SelectedIndex = 0;
            }
            if (direction == StiDataBarDirection.LeftToRight)
            {
                conditionZoneControl.comboBoxDirection.SelectedIndex = 1;
            }
            if (direction == StiDataBarDirection.RightToLeft)
            {
                conditionZoneControl.comboBoxDirection.SelectedIndex = 2;
            }

            conditionZoneControl.comboBoxMinimum.Items.Clear();
            conditionZoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            conditionZoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            conditionZoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            conditionZoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Minimum"));
            // Same index mapping for the minimum type: Auto 0, Percentage 1, Value 2, Minimum 3.
            if (minimum == StiMinimumType.Auto)
            {
                conditionZoneControl.comboBoxMinimum.SelectedIndex = 0;
            }
            if (minimum == StiMinimumType.Percentage)
            {
                conditionZoneControl.comboBoxMinimum.SelectedIndex = 1;
            }
            if (minimum == StiMinimumType.Value)
            {
                conditionZoneControl.comboBoxMinimum.SelectedIndex = 2;
            }
            if (minimum == StiMinimumType.Minimum)
            {
                conditionZoneControl.comboBoxMinimum.SelectedIndex = 3;
            }
            // Bounds are written with the current culture's float format, so 0.5 is shown as "0,5"
            // under a culture that uses comma decimals.
            conditionZoneControl.textBoxMinimum.Text = minimumValue.ToString();

            conditionZoneControl.comboBoxMaximum.Items.Clear();
            conditionZoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            conditionZoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            conditionZoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            conditionZoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Maximum"));
            // Same index mapping for the maximum type: Auto 0, Percentage 1, Value 2, Maximum 3.
            if (maximum == StiMaximumType.Auto)
            {
                conditionZoneControl.comboBoxMaximum.SelectedIndex = 0;
            }
            if (maximum == StiMaximumType.Percentage)
            {
                conditionZoneControl.comboBoxMaximum.SelectedIndex = 1;
            }
            if (maximum == StiMaximumType.Value)
            {
                conditionZoneControl.comboBoxMaximum.SelectedIndex = 2;
            }
            if (maximum == StiMaximumType.Maximum)
            {
                conditionZoneControl.comboBoxMaximum.SelectedIndex = 3;
            }
            conditionZoneControl.textBoxMaximum.Text = maximumValue.ToString();

            // An empty column is shown as the NoColumn placeholder so the column button always has
            // a header.
            if (string.IsNullOrEmpty(column))
            {
                column = StiCloudDataBuilderEx.NoColumn;
            }
            conditionZoneControl.cbColumnRun.Header = column;
            conditionZoneControl.colorBoxPositiveColor.SelectedColor = StiColorHelper.ColorToWpfColor(positiveColor);
            conditionZoneControl.colorBoxNegativeColor.SelectedColor = StiColorHelper.ColorToWpfColor(negativeColor);
            conditionZoneControl.colorBoxPositiveBorderColor.SelectedColor = StiColorHelper.ColorToWpfColor(positiveBorderColor);
            conditionZoneControl.colorBoxNegativeBorderColor.SelectedColor = StiColorHelper.ColorToWpfColor(negativeBorderColor);

            this.presenterConditions.Content = conditionZoneControl;

            // UpdateSample runs after every field is set, so the preview reflects the restored
            // settings.
            conditionZoneControl.UpdateSample();
            return conditionZoneControl;
        }

        /// <summary>
        /// Appends a default two-color scale with an empty column. The colors are red at the
        /// minimum, yellow at the mid and green at the maximum. The minimum, mid and maximum types
        /// are automatic, with values 0, 50 and 100.
        /// </summary>
        private void AddLevelColorScaleItem()
        {
            var mc = new StiColorScaleCondition(string.Empty,
                StiColorScaleType.Color2, Color.Red, Color.Yellow, Color.Green, StiMinimumType.Auto, 0.0f, StiMidType.Auto, 50.0f, StiMaximumType.Auto, 100.0f);
            mc.Tag = null;

            var listBoxItem = new StiListBoxItem()
            {
                Height = 26,
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = CreateContent(
                    StiLocalization.Get("PropertyMain", "ColorScaleCondition"),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Conditions.SmallColorScale())
                ),
                Padding = new Thickness(4, 0, 0, 0),
                Tag = mc
            };

            this.conditions.Add(mc);
            this.listBoxConditions.Items.Add(listBoxItem);
            this.listBoxConditions.SelectedIndex = this.listBoxConditions.Items.Count - 1;
        }

        /// <summary>
        /// Creates the color scale editor. Unlike the data bar editor, its minimum, mid and maximum
        /// lists hold only Auto, Percentage and Value at indices 0, 1 and 2. A stored type outside
        /// these three, such as StiMinimumType.Minimum, leaves that list with no selection. Scale
        /// type index 0 means Color2 and 1 means Color3.
        /// </summary>
        private StiColorScaleConditionZoneControl AddLevelColorScaleControl(string column, StiColorScaleType scaleType, Color minimumColor, Color midColor, Color maximumColor,
            StiMinimumType minimum, float minimumValue, StiMidType mid, float midValue, StiMaximumType maximum, float maximumValue, object tag)
        {
            var conditionZoneControl = new StiColorScaleConditionZoneControl(this);
            conditionZoneControl.Tag = tag;

            conditionZoneControl.comboBoxScaleType.Items.Clear();
            conditionZoneControl.comboBoxScaleType.Items.Add(StiLocalization.Get("PropertyEnum", "StiColorScaleTypeColor2"));
            conditionZoneControl.comboBoxScaleType.Items.Add(StiLocalization.Get("PropertyEnum", "StiColorScaleTypeColor3"));
            // Any scale type other than Color2 selects the three-color entry.
            conditionZoneControl.comboBoxScaleType.SelectedIndex = scaleType == StiColorScaleType.Color2 ? 0 : 1;

            conditionZoneControl.comboBoxMinimum.Items.Clear();
            conditionZoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            conditionZoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            conditionZoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));

            if (minimum == StiMinimumType.Auto)
            {
                conditionZoneControl.comboBoxMinimum.SelectedIndex = 0;
            }
            if (minimum == StiMinimumType.Percentage)
            {
                conditionZoneControl.comboBoxMinimum.SelectedIndex = 1;
            }
            if (minimum == StiMinimumType.Value)
            {
                conditionZoneControl.comboBoxMinimum.SelectedIndex = 2;
            }
            conditionZoneControl.textBoxMinimum.Text = minimumValue.ToString();
            conditionZoneControl.colorBoxMinimum.SelectedColor = StiColorHelper.ColorToWpfColor(minimumColor);

            conditionZoneControl.comboBoxMid.Items.Clear();
            conditionZoneControl.comboBoxMid.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            conditionZoneControl.comboBoxMid.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            conditionZoneControl.comboBoxMid.Items.Add(StiLocalization.Get("PropertyMain", "Value"));

            if (mid == StiMidType.Auto)
            {
                conditionZoneControl.comboBoxMid.SelectedIndex = 0;
            }
            if (mid == StiMidType.Percentage)
            {
                conditionZoneControl.comboBoxMid.SelectedIndex = 1;
            }
            if (mid == StiMidType.Value)
            {
                conditionZoneControl.comboBoxMid.SelectedIndex = 2;
            }
            // The mid value is formatted with the current culture, as the minimum and maximum are.
            conditionZoneControl.textBoxMid.Text = midValue.ToString();
            conditionZoneControl.colorBoxMid.SelectedColor = StiColorHelper.ColorToWpfColor(midColor);

            conditionZoneControl.comboBoxMaximum.Items.Clear();
            conditionZoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            conditionZoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            conditionZoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));

            if (maximum == StiMaximumType.Auto)
            {
                conditionZoneControl.comboBoxMaximum.SelectedIndex = 0;
            }
            if (maximum == StiMaximumType.Percentage)
            {
                conditionZoneControl.comboBoxMaximum.SelectedIndex = 1;
            }
            if (maximum == StiMaximumType.Value)
            {
                conditionZoneControl.comboBoxMaximum.SelectedIndex = 2;
            }
            conditionZoneControl.textBoxMaximum.Text = maximumValue.ToString();
            conditionZoneControl.colorBoxMaximum.SelectedColor = StiColorHelper.ColorToWpfColor(maximumColor);

            // The empty column becomes the NoColumn placeholder here too.
            if (string.IsNullOrEmpty(column))
            {
                column = StiCloudDataBuilderEx.NoColumn;
            }
            conditionZoneControl.cbColumnRun.Header = column;
            this.presenterConditions.Content = conditionZoneControl;

            conditionZoneControl.UpdateSample();
            return conditionZoneControl;
        }

        /// <summary>
        /// Appends a default traffic-lights icon set aligned middle-left, with three filled slots
        /// and two empty ones. A green check shows from 67 percent up, a yellow equals from 33
        /// percent up and a red cross from 0 percent up, with each comparison more-than-or-equal.
        /// Slots 4 and 5 are null and appear as collapsed panels.
        /// </summary>
        private void AddLevelIconSetItem()
        {
            var mc = new StiIconSetCondition(string.Empty,
                StiIconSet.TrafficLights3, ContentAlignment.MiddleLeft,
                new StiIconSetItem(StiIcon.GreenCheck, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percentage, 67), 
                new StiIconSetItem(StiIcon.YellowEquals, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percentage, 33),
                new StiIconSetItem(StiIcon.RedCross, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percentage, 0),
                null,
                null
            );
            mc.Tag = null;

            var listBoxItem = new StiListBoxItem()
            {
                Height = 26,
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = CreateContent(
                    StiLocalization.Get("PropertyMain", "IconSetCondition"),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Conditions.SmallIconSet())
                ),
                Padding = new Thickness(4, 0, 0, 0),
                Tag = mc
            };

            this.conditions.Add(mc);
            this.listBoxConditions.Items.Add(listBoxItem);
            this.listBoxConditions.SelectedIndex = this.listBoxConditions.Items.Count - 1;
        }

        /// <summary>
        /// Creates the icon set editor. It shows the chosen set on buttonIconSet, whose Tag keeps
        /// the enum value, fills the alignment list and loads the five slots through
        /// SetItemToIconSetControl. It then sets the column and shows the editor. When applyDefault
        /// is true, ApplyIconSet(TrafficLights3) runs after the stored slots are loaded.
        /// </summary>
        private StiCloudIconSetConditionZoneControl AddLevelIconSetControl(string column, StiIconSet iconSet, ContentAlignment contentAlignment, StiIconSetItem item1, StiIconSetItem item2, StiIconSetItem item3, StiIconSetItem item4, StiIconSetItem item5, object tag, bool applyDefault)
        {
            var conditionZoneControl = new StiCloudIconSetConditionZoneControl(this);
            conditionZoneControl.Tag = tag;

            conditionZoneControl.buttonIconSet.Tag = iconSet;
            conditionZoneControl.buttonIconSet.Header = conditionZoneControl.GetIconSet(iconSet);

            // The alignment list holds eleven entries with separators at positions 3 and 7. The
            // stored alignment is therefore selected by item, not by index; any index-based
            // mapping must skip the separators.
            conditionZoneControl.comboBoxAlignment.Items.Clear();

            var topLeft = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");
            var topCenter = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");
            var topRight = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");
            var separator = new StiMenuItemSeparator();
            var middleLeft= StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");
            var middleCenter = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");
            var middleRight = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");
            var separator2 = new StiMenuItemSeparator();
            var bottomLeft = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");
            var bottomCenter = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");
            var bottomRight = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");

            conditionZoneControl.comboBoxAlignment.Items.Add(topLeft);
            conditionZoneControl.comboBoxAlignment.Items.Add(topCenter);
            conditionZoneControl.comboBoxAlignment.Items.Add(topRight);
            conditionZoneControl.comboBoxAlignment.Items.Add(separator);
            conditionZoneControl.comboBoxAlignment.Items.Add(middleLeft);
            conditionZoneControl.comboBoxAlignment.Items.Add(middleCenter);
            conditionZoneControl.comboBoxAlignment.Items.Add(middleRight);
            conditionZoneControl.comboBoxAlignment.Items.Add(separator2);
            conditionZoneControl.comboBoxAlignment.Items.Add(bottomLeft);
            conditionZoneControl.comboBoxAlignment.Items.Add(bottomCenter);
            conditionZoneControl.comboBoxAlignment.Items.Add(bottomRight);

            // Each alignment is matched to one of the localized strings created above. For
            // example, MiddleLeft selects the fifth entry, after the three top entries and the
            // first separator.
            if (contentAlignment == ContentAlignment.TopLeft) conditionZoneControl.comboBoxAlignment.SelectedItem = topLeft;
            if (contentAlignment == ContentAlignment.TopCenter) conditionZoneControl.comboBoxAlignment.SelectedItem = topCenter;
            if (contentAlignment == ContentAlignment.TopRight) conditionZoneControl.comboBoxAlignment.SelectedItem = topRight;
            if (contentAlignment == ContentAlignment.MiddleLeft) conditionZoneControl.comboBoxAlignment.SelectedItem = middleLeft;
            if (contentAlignment == ContentAlignment.MiddleCenter) conditionZoneControl.comboBoxAlignment.SelectedItem = middleCenter;
            if (contentAlignment == ContentAlignment.MiddleRight) conditionZoneControl.comboBoxAlignment.SelectedItem = middleRight;
            if (contentAlignment == ContentAlignment.BottomLeft) conditionZoneControl.comboBoxAlignment.SelectedItem = bottomLeft;
            if (contentAlignment == ContentAlignment.BottomCenter) conditionZoneControl.comboBoxAlignment.SelectedItem = bottomCenter;
            if (contentAlignment == ContentAlignment.BottomRight) conditionZoneControl.comboBoxAlignment.SelectedItem = bottomRight;

            // Slots are loaded in order 1 to 5. A null item collapses its panel, which
            // GetItemFromIconSetControl later reads back as null.
            SetItemToIconSetControl(item1, conditionZoneControl.panelItem1, 
                conditionZoneControl.buttonIcon1, 
                conditionZoneControl.comboBoxOperation1, 
                conditionZoneControl.comboBoxType1, 
                conditionZoneControl.textBoxValue1);

            SetItemToIconSetControl(item2, conditionZoneControl.panelItem2, 
                conditionZoneControl.buttonIcon2, 
                conditionZoneControl.comboBoxOperation2, 
                conditionZoneControl.comboBoxType2, 
                conditionZoneControl.textBoxValue2);

            SetItemToIconSetControl(item3, conditionZoneControl.panelItem3, 
                conditionZoneControl.buttonIcon3, 
                conditionZoneControl.comboBoxOperation3, 
                conditionZoneControl.comboBoxType3, 
                conditionZoneControl.textBoxValue3);

            SetItemToIconSetControl(item4, conditionZoneControl.panelItem4, 
                conditionZoneControl.buttonIcon4, 
                conditionZoneControl.comboBoxOperation4, 
                conditionZoneControl.comboBoxType4, 
                conditionZoneControl.textBoxValue4);

            SetItemToIconSetControl(item5, conditionZoneControl.panelItem5, 
                conditionZoneControl.buttonIcon5, 
                conditionZoneControl.comboBoxOperation5, 
                conditionZoneControl.comboBoxType5, 
                conditionZoneControl.textBoxValue5);

            if (string.IsNullOrEmpty(column))
            {
                column = StiCloudDataBuilderEx.NoColumn;
            }
            conditionZoneControl.cbColumnRun.Header = column;

            if (applyDefault)
            {
                // Applying the default set after loading means its values take precedence over the
                // slots just loaded.
                conditionZoneControl.ApplyIconSet(StiIconSet.TrafficLights3);
            }

            this.presenterConditions.Content = conditionZoneControl;

            return conditionZoneControl;
        }

        /// <summary>
        /// Copies one icon set item into a slot's controls, or hides the slot when the item is
        /// null. Operation index 1 means MoreThan and 0 means MoreThanOrEqual. Value type index 0
        /// means Percentage and 1 means Value. GetItemFromIconSetControl decodes the same indices,
        /// so the two methods must change together.
        /// </summary>
        private void SetItemToIconSetControl(StiIconSetItem item, Panel panel, DropDownButton buttonIcon, StiComboBox comboBoxOperation, StiComboBox comboBoxType, StiTextBox textBoxValue)
        {
            if (item != null)
            {
                buttonIcon.Tag = item.Icon;
                buttonIcon.Header = StiWpfIconSetHelper.GetImage(item.Icon);
                // Only MoreThan maps to index 1; every other operation is shown as
                // more-than-or-equal at index 0.
                comboBoxOperation.SelectedIndex = item.Operation == StiIconSetOperation.MoreThan ? 1 : 0;

                // The type list is rebuilt only for filled slots; an empty slot just has its
                // selection reset to index 0.
                comboBoxType.Items.Clear();
                comboBoxType.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
                comboBoxType.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
                comboBoxType.SelectedIndex = item.ValueType == StiIconSetValueType.Percentage ? 0 : 1;

                // The value is written with the current culture, so 33 shows as "33" and 33.5
                // follows the culture's decimal separator.
                textBoxValue.Text = item.Value.ToString();
                panel.Visibility = Visibility.Visible;
            }
            else
            {
                // An empty slot still stores StiIcon.None in the Tag, so the StiIcon cast in
                // GetItemFromIconSetControl has a value of the right type.
                buttonIcon.Tag = StiIcon.None;
                buttonIcon.Header = null;
                comboBoxOperation.SelectedIndex = 0;
                comboBoxType.SelectedIndex = 0;
                textBoxValue.Text = "0";

                panel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reads one slot back into a new StiIconSetItem, or returns null when the slot's panel is
        /// collapsed; this is how empty slots round-trip. Example: index 1 in the operation list,
        /// index 1 in the type list and the text "20" give an item with MoreThan, Value and 20.
        /// Text that does not parse as a float leaves Value at whatever the StiIconSetItem
        /// constructor set.
        /// </summary>
        internal StiIconSetItem GetItemFromIconSetControl(Panel panel, DropDownButton buttonIcon, StiComboBox comboBoxOperation, StiComboBox comboBoxType, StiTextBox textBoxValue)
        {
            if (panel.Visibility == Visibility.Collapsed) return null;

            var item = new StiIconSetItem();
            // The Tag must hold a StiIcon. SetItemToIconSetControl stores one for filled and empty
            // slots alike, and any other value makes this cast throw.
            item.Icon = (StiIcon)buttonIcon.Tag;
            item.Operation = comboBoxOperation.SelectedIndex == 1 ? StiIconSetOperation.MoreThan : StiIconSetOperation.MoreThanOrEqual;
            item.ValueType = comboBoxType.SelectedIndex == 0 ? StiIconSetValueType.Percentage : StiIconSetValueType.Value;
            // float.TryParse uses the current culture, the same culture the value text was written
            // with.
            if (float.TryParse(textBoxValue.Text, out float value))
                item.Value = value;

            return item;
        }

        /// <summary>
        /// Wraps AddLevelIconSetControl, always passing false and applying the default
        /// traffic-lights set itself when applyDefault is true. BuildCondition calls it with false,
        /// so stored slots are shown unchanged.
        /// </summary>
        private StiCloudIconSetConditionZoneControl AddLevelIconSet(string column, StiIconSet iconSet, ContentAlignment contentAlignment, StiIconSetItem item1, StiIconSetItem item2, StiIconSetItem item3, StiIconSetItem item4, StiIconSetItem item5, object tag, bool applyDefault)
        {
            var conditionZoneControl = AddLevelIconSetControl(column, iconSet, contentAlignment, item1, item2, item3, item4, item5, tag, false);
            if (applyDefault)
            {
                conditionZoneControl.ApplyIconSet(StiIconSet.TrafficLights3);
            }

            this.presenterConditions.Content = conditionZoneControl;

            return conditionZoneControl;
        }

        /// <summary>
        /// Creates one filter row for a highlight editor. The item, condition and data type combo
        /// boxes are filled with localized names and then selected by setting Text. The strings
        /// passed in must therefore be those same localized names, as BuildCondition and
        /// ButtonAddLevel_Click produce them. The row's panelItem is wired so that closing it
        /// removes the row.
        /// </summary>
        private StiConditionItemZoneControl AddLevelFilterCondition(string item, string condition, string column, string value1, string value2, string dataType, string expression)
        {
            var item1 = new StiConditionItemZoneControl(this, this.designerControl, this.report);
            item1.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            item1.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            item1.comboBoxItem.Text = item;
            // An empty column becomes the NoColumn placeholder; GetFilterCondition turns the
            // placeholder back into an empty string.
            if (string.IsNullOrEmpty(column))
            {
                column = StiCloudDataBuilderEx.NoColumn;
            }
            item1.comboBoxColumnRun.Header = column;
            item1.textBoxExpression.Text = expression;

            // Twelve comparison names in this order. GetFilterCondition converts the selected text
            // back through StiFilterHelper.ConvertStringToCondition.
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            item1.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            item1.comboBoxCondition.Text = condition;

            // Data type names. The text chosen here decides, in GetFilterCondition, whether values
            // are read from the date boxes or the plain boxes.
            item1.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            item1.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            item1.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            item1.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            item1.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));
            item1.comboBoxDataType.Text = dataType;

            // Date values go to the date text boxes while the WinForms application culture is
            // en-US. Any exception from the assignment is caught and ignored, and finally restores
            // the previous culture in every case.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var color = System.Windows.Forms.Application.CurrentCulture;
                try
                {
                    System.Windows.Forms.Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

                    item1.textBoxValue1.Text = value1;
                    item1.textBoxValue2.Text = value2;
                }
                catch
                {
                }
                finally
                {
                    System.Windows.Forms.Application.CurrentCulture = color;
                }
            }
            else
            {
                // For non-date types, value1 is written to both the text box and the boolean combo
                // box. GetFilterCondition reads the combo box instead of the text box whenever the
                // combo box is visible.
                item1.tbValue1.Text = value1;
                item1.comboBoxBoolean.Text = value1;
                item1.tbValue2.Text = value2;
            }

            // The panel's Tag points back to this row; ButtonRemoveLevel_Click reads it when
            // Closed fires.
            item1.panelItem.Tag = item1;
            item1.panelItem.Closed += new EventHandler(ButtonRemoveLevel_Click);

            return item1;
        }

        /// <summary>
        /// Sets up the window for one component. In design mode it stops right after
        /// InitializeComponent and leaves every field unset. Otherwise it stores the references,
        /// loads images and texts, and clones each incoming condition into the working list. It
        /// disables the data bar, color scale and icon set add buttons unless the component is a
        /// StiText. The list rows are built later, in Window_Loaded.
        /// </summary>
        public StiCloudConditionsEditorWindow(StiDesignerControl designerControl, StiReport report, StiConditionsCollection conditions, StiComponent component)
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            #region HelpURL
            this.HelpUrl = "user-manual/report_internals_conditional_formatting.htm";
            #endregion
            this.designerControl = designerControl;
            this.report = report;
            this.component = component;
            this.allowExpression = this.component is StiText;
            this.dataBuilder = new StiCloudDataBuilderEx();

            // Images are assigned before localization; neither step depends on the conditions.
            DoScale();
            
            this.conditions = new StiConditionsCollection();
            // Each entry is cloned and cast back to StiBaseCondition; all edits in this window go
            // to these copies.
            foreach (StiBaseCondition mc in conditions)
            {
                this.conditions.Add((StiBaseCondition)mc.Clone());
            }

            Localize();

            if (!allowExpression)
            {
                this.buttonItemDataBar.IsEnabled = false;
                this.buttonItemColorScale.IsEnabled = false;
                this.buttonItemIconSet.IsEnabled = false;
            }
        }

        internal bool AllowExpression => allowExpression;
        /// <summary>
        /// The working list. After OK it holds the Save results of every editor that was opened and
        /// then left, plus the one open when OK was pressed.
        /// </summary>
        internal StiConditionsCollection Conditions => conditions;
        
        /// <summary>
        /// Sets the title and captions from localization, removing &amp; characters from the OK,
        /// Cancel and Add texts.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormConditions", "title");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonAddCondition.Header = StiLocalization.Get("FormConditions", "AddCondition").Replace("&", string.Empty);
            this.buttonItemHightlight.Header = StiLocalization.Get("PropertyMain", "HighlightCondition");
            this.buttonItemDataBar.Header = StiLocalization.Get("PropertyMain", "DataBarCondition");
            this.buttonItemColorScale.Header = StiLocalization.Get("PropertyMain", "ColorScaleCondition");
            this.buttonItemIconSet.Header = StiLocalization.Get("PropertyMain", "IconSetCondition");
        }

        /// <summary>
        /// Assigns the designer images to the add-menu items and to the remove and move buttons;
        /// called once from the constructor.
        /// </summary>
        private void DoScale()
        {
            buttonItemHightlight.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.NewHighlightCondition());
            buttonItemDataBar.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.NewDataBarCondition());
            buttonItemColorScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.NewColorScaleCondition());
            buttonItemIconSet.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.NewIconSetCondition());
            buttonRemove.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
            buttonMoveDown.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
            buttonMoveUp.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());
        }

        /// <summary>
        /// Enables buttons from the current selection. With nothing selected, all three are off.
        /// Otherwise Remove is on, Up needs a row above and Down needs a row below. With three
        /// rows, selecting row 0 gives Up off and Down on, and row 2 gives Up on and Down off. A
        /// single row disables both.
        /// </summary>
        private void RefreshButtonStates()
        {
            int selectedIndex = this.listBoxConditions.SelectedIndex;
            if (selectedIndex == -1)
            {
                this.buttonRemove.IsEnabled = false;
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
            else
            {
                this.buttonRemove.IsEnabled = true;

                if (this.listBoxConditions.Items.Count > 1)
                {
                    this.buttonMoveUp.IsEnabled = selectedIndex > 0;
                    this.buttonMoveDown.IsEnabled = selectedIndex < this.listBoxConditions.Items.Count - 1;
                }
                else
                {
                    this.buttonMoveUp.IsEnabled = false;
                    this.buttonMoveDown.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Turns one filter row back into a StiFilter for the editor that owns it. The row text is
        /// mapped back to enums through the same localized names used when filling the row. The
        /// placeholder column becomes empty, and the expression is wrapped in braces, the inverse
        /// of the brace stripping in BuildCondition.
        /// </summary>
        internal StiFilter GetFilterCondition(StiConditionItemZoneControl control)
        {
            var filterItem = StiFilterItem.Value;
            var value1 = control.tbValue1.Text;
            if (control.comboBoxBoolean.Visibility == Visibility.Visible)
            {
                value1 = control.comboBoxBoolean.Text;
            }
            var value2 = control.tbValue2.Text;
            // For example, the text Price > 10 becomes {Price > 10}.
            var expression = "{" + control.textBoxExpression.Text + "}";
            string column = control.comboBoxColumnRun.Header.ToString();
            if (column == StiCloudDataBuilderEx.NoColumn)
            {
                column = string.Empty;
            }

            // The item text is compared with the localized names. A Value row drops the
            // expression. Text matching neither name keeps filterItem at Value and keeps the
            // braced expression.
            if (control.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
            {
                filterItem = StiFilterItem.Value;
                expression = string.Empty;
            }
            else if (control.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
            {
                filterItem = StiFilterItem.Expression;
                value1 = value2 = string.Empty;
            }

            // Condition and data type come back from their localized display text through
            // StiFilterHelper.
            var condition = StiFilterHelper.ConvertStringToCondition(control.comboBoxCondition.Text);
            if (control.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") &&
                control.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"))
            {
                value2 = string.Empty;
            }
            var dataType = StiFilterHelper.ConvertStringToDataType(control.comboBoxDataType.Text);

            // DateTime values come from the date text boxes while the WinForms culture is en-US,
            // and the culture is restored in finally whether or not the reads succeed.
            if (dataType == StiFilterDataType.DateTime)
            {
                var cultureInfo = System.Windows.Forms.Application.CurrentCulture;
                try
                {
                    System.Windows.Forms.Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

                    value1 = control.textBoxValue1.Text;
                    value2 = control.textBoxValue2.Text;
                }
                finally
                {
                    System.Windows.Forms.Application.CurrentCulture = cultureInfo;
                }
            }
            else
            {
                // Other types read the plain boxes, taking the boolean combo box for value1 when
                // it is visible.
                value1 = control.tbValue1.Text;
                if (control.comboBoxBoolean.Visibility == Visibility.Visible)
                {
                    value1 = control.comboBoxBoolean.Text;
                }
                value2 = control.tbValue2.Text;
            }

            var item = new StiFilter(filterItem, column, condition, value1, value2, dataType, expression);

            return item;
        }

        /// <summary>
        /// Rebuilds every list row from the working list in order, choosing caption and icon by
        /// condition type. Anything that is not a data bar, color scale or icon set is shown as a
        /// highlight. Selecting the first row, when there is one, fires the selection handler,
        /// which opens that row's editor.
        /// </summary>
        private void BuildConditions()
        {
            this.listBoxConditions.Items.Clear();

            foreach (StiBaseCondition baseCondition in this.conditions)
            {
                var listBoxItem = new StiListBoxItem()
                {
                    Height = 26,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    Padding = new Thickness(4, 0, 0, 0),
                    Tag = baseCondition
                };

                // The type tests follow the same order as in BuildCondition, so a row's caption
                // names the editor it opens.
                if (baseCondition is StiDataBarCondition)
                {
                    listBoxItem.Content = CreateContent(
                        StiLocalization.Get("PropertyMain", "DataBarCondition"),
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Conditions.SmallDataBar())
                    );
                }
                else if (baseCondition is StiColorScaleCondition)
                {
                    listBoxItem.Content = CreateContent(
                        StiLocalization.Get("PropertyMain", "ColorScaleCondition"),
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Conditions.SmallColorScale())
                    );
                }
                else if (baseCondition is StiIconSetCondition)
                {
                    listBoxItem.Content = CreateContent(
                        StiLocalization.Get("PropertyMain", "IconSetCondition"),
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Conditions.SmallIconSet())
                    );
                }
                else
                {
                    listBoxItem.Content = CreateContent(
                        StiLocalization.Get("PropertyMain", "HighlightCondition"),
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Conditions.SmallHighlight())
                    );
                }

                this.listBoxConditions.Items.Add(listBoxItem);
            }

            if (this.listBoxConditions.Items.Count > 0)
            {
                this.listBoxConditions.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Opens the editor for one condition, choosing the zone control by runtime type. Data bar,
        /// color scale and icon set are tested first, then a highlight with several filters, and
        /// anything else is a single StiCondition. Each branch passes the condition's properties to
        /// the matching AddLevel method, then sets the control's Tag to the condition object. The
        /// selection handler and ButtonOK_Click use that Tag to find the slot to overwrite.
        /// </summary>
        public void BuildCondition(StiBaseCondition baseCondition)
        {
            #region DataBarCondition
            if (baseCondition is StiDataBarCondition)
            {
                var condition = baseCondition as StiDataBarCondition;

                var column = condition.Column;
                var brushType = condition.BrushType;
                var positiveColor = condition.PositiveColor;
                var negativeColor = condition.NegativeColor;
                var showBorder = condition.ShowBorder;
                var positiveBorderColor = condition.PositiveBorderColor;
                var negativeBorderColor = condition.NegativeBorderColor;
                var direction = condition.Direction;
                var minimum = condition.MinimumType;
                var minimumValue = condition.MinimumValue;
                var maximum = condition.MaximumType;
                var maximumValue = condition.MaximumValue;

                var tag = condition.Tag;

                var conditionZoneControl = AddLevelDataBarControl(column, brushType, positiveColor, negativeColor, showBorder, positiveBorderColor, negativeBorderColor, direction, minimum, minimumValue, maximum, maximumValue, tag);
                // This replaces the user tag copied from condition.Tag; the slot lookup needs the
                // condition object itself.
                conditionZoneControl.Tag = baseCondition;
            }
            #endregion

            #region ColorScaleCondition
            else if (baseCondition is StiColorScaleCondition)
            {
                var condition = baseCondition as StiColorScaleCondition;

                var column = condition.Column;
                var scaleType = condition.ScaleType;
                var minimumColor = condition.MinimumColor;
                var midColor = condition.MidColor;
                var maximumColor = condition.MaximumColor;
                var minimum = condition.MinimumType;
                var minimumValue = condition.MinimumValue;
                var mid = condition.MidType;
                var midValue = condition.MidValue;
                var maximum = condition.MaximumType;
                var maximumValue = condition.MaximumValue;

                var tag = condition.Tag;

                var conditionZoneControl = AddLevelColorScaleControl(column, scaleType, minimumColor, midColor, maximumColor, minimum, minimumValue, mid, midValue, maximum, maximumValue, tag);
                conditionZoneControl.Tag = baseCondition;
            }
            #endregion

            #region IconSetCondition
            else if (baseCondition is StiIconSetCondition)
            {
                var condition = baseCondition as StiIconSetCondition;

                var column = condition.Column;
                var iconSet = condition.IconSet;
                var contentAlignment = condition.ContentAlignment;
                var item1 = condition.IconSetItem1;
                var item2 = condition.IconSetItem2;
                var item3 = condition.IconSetItem3;
                var item4 = condition.IconSetItem4;
                var item5 = condition.IconSetItem5;

                var tag = condition.Tag;
                
                // applyDefault is false, so the stored slots are shown as they are.
                var conditionZoneControl = AddLevelIconSet(column, iconSet, contentAlignment, item1, item2, item3, item4, item5, tag, false);
                conditionZoneControl.Tag = baseCondition;
            }
            #endregion

            #region StiMultiCondition
            else if (baseCondition is StiMultiCondition)
            {
                // This branch must stay ahead of the final else, which treats whatever remains as
                // a StiCondition. A multi-filter highlight gets one panel with its stored filter
                // mode and one row per filter, in the filters' order.
                var condition = baseCondition as StiMultiCondition;

                var textColor = condition.TextColor;
                var backColor = condition.BackColor;
                var font = condition.Font;
                var enabled = condition.Enabled;

                var conditionZoneControl = AddLevelHightlightControl(textColor, backColor, font, enabled, condition.FilterMode, condition.CanAssignExpression, condition.AssignExpression, condition.Style, condition.BorderSides, condition.Permissions, condition.BreakIfTrue);
                conditionZoneControl.Tag = baseCondition;

                foreach (StiFilter arg in condition.Filters)
                {
                    string exp = string.Empty;

                    #region CloneItem
                    // Strips one leading { and one trailing } from the trimmed expression before
                    // packing. For example, "{Sum > 5}" becomes "Sum > 5", and "Sum > 5" stays as
                    // it is.
                    exp = arg.Expression.Value.Trim();

                    if (exp.StartsWith("{"))
                    {
                        exp = exp.Substring(1);
                    }
                    if (exp.EndsWith("}"))
                    {
                        exp = exp.Substring(0, exp.Length - 1);
                    }
                    exp = StiExpressionPacker.PackExpression(exp, this.report.Designer.DesignerControl, false);
                    #endregion

                    string item = string.Empty;
                    string dataType;
                    StiConditionItemZoneControl itemZoneControl;
                    // Only Value and Expression are mapped; any other item leaves the row's item
                    // text empty.
                    switch (arg.Item)
                    {
                        case StiFilterItem.Value:
                            {
                                item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                                break;
                            }
                        case StiFilterItem.Expression:
                            {
                                item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                                break;
                            }
                    }
                    var condition2 = StiFilterHelper.ConvertConditionToString(arg.Condition);
                    dataType = StiFilterHelper.ConvertDataTypeToString(arg.DataType);
                    exp = StiExpressionPacker.PackExpression(exp, this.report.Designer.DesignerControl, false);
                    itemZoneControl = AddLevelFilterCondition(item, condition2, arg.Column, arg.Value1, arg.Value2, dataType, exp);
                    // Both Tag and the conditionZoneControl field point at the panel;
                    // ButtonRemoveLevel_Click uses the field.
                    itemZoneControl.Tag = conditionZoneControl;
                    itemZoneControl.conditionZoneControl = conditionZoneControl;
                    conditionZoneControl.panelConditions.Children.Add(itemZoneControl);
                }

                // States are updated once, after all filter rows are in the panel.
                conditionZoneControl.UpdateStates();
            }
            #endregion

            #region StiNoMultiCondition
            else
            {
                // A single highlight condition with one filter. Its expression goes through the
                // same brace stripping and packing as the multi-filter rows, and its assign
                // expression is packed as well before it reaches the editor.
                var condition = baseCondition as StiCondition;

                var textColor = condition.TextColor;
                var backColor = condition.BackColor;
                var font = condition.Font;
                var enabled = condition.Enabled;
                string item = null;
                string dataType;

                string exp = string.Empty;
                var column = condition.Column;
                var expression = (string)condition.Expression;
                var value1 = condition.Value1;
                var value2 = condition.Value2;
                exp = expression.Trim();
                if (exp.StartsWith("{"))
                {
                    exp = exp.Substring(1);
                }
                if (exp.EndsWith("}"))
                {
                    exp = exp.Substring(0, exp.Length - 1);
                }
                exp = StiExpressionPacker.PackExpression(exp, this.report.Designer.DesignerControl, false);
                #region switch(item)
                // Same Value/Expression mapping as the multi-filter rows; any other item leaves
                // item null.
                switch (((StiCondition)condition).Item)
                {
                    case StiFilterItem.Value:
                        {
                            item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                            break;
                        }
                    case StiFilterItem.Expression:
                        {
                            item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                            break;
                        }
                }
                #endregion
                var condition2 = StiFilterHelper.ConvertConditionToString(condition.Condition);
                dataType = StiFilterHelper.ConvertDataTypeToString(condition.DataType);
                var conditionZoneControl = AddLevelHightlight(item, condition2, column, value1, value2, dataType, exp, textColor, backColor, font, enabled, condition.CanAssignExpression, StiExpressionPacker.PackExpression(condition.AssignExpression, this.report.Designer.DesignerControl, false),
                    condition.Tag, condition.Style, condition.BorderSides, condition.Permissions, condition.BreakIfTrue);
                conditionZoneControl.Tag = baseCondition;
            }
            #endregion
        }

        /// <summary>
        /// Runs after an entry has been added and selected: it unchecks the Add drop-down button
        /// and refreshes the remove and move buttons.
        /// </summary>
        private void ApplyNewItem()
        {
            this.buttonAddCondition.IsChecked = false;
            this.RefreshButtonStates();
        }

        #endregion

        #region Handlers
        /// <summary>
        /// Runs once, because the handler unsubscribes itself before building the rows. The rows
        /// come from the working list, building them opens the first editor, and then the button
        /// states are set.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.Window_Loaded;

            this.BuildConditions();
            this.RefreshButtonStates();
        }

        /// <summary>
        /// Escape closes the window without saving, as Cancel does.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Saves the editor being left, then opens the editor for the new selection; while Lock is
        /// set it does nothing. The old editor's Tag, set in BuildCondition, is matched against the
        /// working list with ==. When it is found, Save's result replaces that entry. When the
        /// condition is no longer in the list, as after ButtonRemove_Click, the loop ends with
        /// itemIndex equal to the count, the range test fails and nothing is saved.
        /// </summary>
        private void ListBoxConditions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            if (this.Lock) return;

            #region Save Old Conditions
            if (this.presenterConditions.Content != null)
            {
                // The content is used both ways: Save comes from the interface and Tag from
                // UserControl.
                var conditionZoneControl = (IStiConditionZoneControl)this.presenterConditions.Content;
                var baseCondition = (StiBaseCondition)((UserControl)this.presenterConditions.Content).Tag;
                var itemIndex = 0;
                foreach (StiBaseCondition item in this.conditions)
                {
                    if (item == baseCondition)
                    {
                        break;
                    }
                    itemIndex++;
                }
                if (itemIndex != -1 && itemIndex < this.listBoxConditions.Items.Count)
                {
                    var condition = conditionZoneControl.Save();
                    this.conditions[itemIndex] = condition;
                }
                // Clearing the presenter before building keeps it empty when the new selection is
                // -1.
                this.presenterConditions.Content = null;
            }
            #endregion

            // Because the lists are index-aligned, the selected row's index is also the
            // condition's index.
            if (this.listBoxConditions.SelectedIndex != -1)
            {
                var baseCondition = this.conditions[this.listBoxConditions.SelectedIndex];
                BuildCondition(baseCondition);
            }
            this.RefreshButtonStates();
        }

        /// <summary>
        /// Handles a double-click in a column tree. A data column node yields its aliased path and
        /// any other node yields the NoColumn placeholder. The result goes to the zone control
        /// stored in the tree view's Tag. Nothing happens when the selected item is not a
        /// StiTreeViewItem.
        /// </summary>
        internal void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var treeView = sender as TreeView;
            var child = treeView.SelectedItem as StiTreeViewItem;
            if (child != null)
            {
                string column = StiCloudDataBuilderEx.NoColumn;

                if (child.Tag is StiDataColumn)
                    column = StiCloudDataBuilderEx.GetColumnPathFromNodeWithAlias(child);

                var conditionZoneControl = (IStiConditionZoneControl)treeView.Tag;
                conditionZoneControl.SetTextColumn(column);
            }
        }

        /// <summary>
        /// Adds a blank filter row to the highlight panel whose add button was clicked: Value,
        /// EqualTo, String, with empty column, values and expression.
        /// </summary>
        private void ButtonAddLevel_Click(object sender, RoutedEventArgs e)
        {
            var item = this.AddLevelFilterCondition(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"), StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), string.Empty, string.Empty, string.Empty, StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);

            var conditionZoneControl = ((Button)sender).Tag as StiConditionZoneControl;
            conditionZoneControl.panelConditions.Children.Add(item);
            item.Tag = conditionZoneControl;
            item.conditionZoneControl = conditionZoneControl;
            conditionZoneControl.UpdateStates();
        }

        /// <summary>
        /// Removes a filter row from its highlight panel when the row's panel raises Closed. The
        /// sender's Tag is the row, set in AddLevelFilterCondition, and the row's back-reference
        /// names the panel.
        /// </summary>
        private void ButtonRemoveLevel_Click(object sender, EventArgs e)
        {
            var panel = ((ElementPanel)sender).Tag as StiConditionItemZoneControl;
            panel.conditionZoneControl.panelConditions.Children.Remove(panel);

            panel.conditionZoneControl.UpdateStates();
        }

        /// <summary>
        /// Confirms the dialog. The undo step is recorded first, then the report is marked modified
        /// and the open editor is saved into its slot. The designer is refreshed before
        /// DialogResult is set to true, which closes a window shown with ShowDialog.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Conditions"), true);
            this.designerControl.Report.IsModified = true;

            #region Save Old Conditions
            if (this.presenterConditions.Content != null)
            {
                var conditionZoneControl = (IStiConditionZoneControl)this.presenterConditions.Content;
                var baseCondition = (StiBaseCondition)((UserControl)this.presenterConditions.Content).Tag;
                var bc = conditionZoneControl.Save();
                // IndexOf finds the slot by the condition object held in the editor's Tag.
                var index = this.conditions.IndexOf(baseCondition);
                this.conditions[index] = bc;
            }
            #endregion

            this.designerControl.Refresh();
            this.DialogResult = true;
        }

        /// <summary>
        /// Closes without touching the designer; edits remain only in the working list.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Removes the selected entry from both lists with Lock set, so the removal does not
        /// trigger a save. The row above is then selected, or row 0 when the first row was removed;
        /// removing row 2 of 4 selects row 1. The button is enabled only when a row is selected, so
        /// index is not -1 here.
        /// </summary>
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            var index = this.listBoxConditions.SelectedIndex;

            this.Lock = true;
            this.conditions.RemoveAt(index);
            this.listBoxConditions.Items.RemoveAt(index);
            this.Lock = false;
            if (this.listBoxConditions.Items.Count > 0)
            {
                if (index > 0)
                {
                    index--;
                }
                else
                {
                    index = 0;
                }
                // When this changes the selection, the handler runs normally, finds the removed
                // condition missing from the list, skips its save and opens the editor for the new
                // row.
                this.listBoxConditions.SelectedIndex = index;
            }
            else
            {
                // With no rows left there is no selection change to rely on, so the editor is
                // cleared and the buttons refreshed directly.
                this.presenterConditions.Content = null;
                this.RefreshButtonStates();
            }
            this.UpdateNumbers();
        }

        /// <summary>
        /// Moves the selected entry one slot up in both lists under Lock, so the open editor stays
        /// in place. Its Tag still refers to the same condition object, now one slot higher, so
        /// later saves still land in the right slot. Moving row 2 up puts it at index 1 and selects
        /// it.
        /// </summary>
        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            Lock = true;
            var index = this.listBoxConditions.SelectedIndex;

            if (index > 0)
            {
                var item = this.listBoxConditions.Items[index];
                var condition = this.conditions[index];
                this.listBoxConditions.Items.RemoveAt(index);
                this.conditions.RemoveAt(index);
                index--;
                this.listBoxConditions.Items.Insert(index, item);
                this.conditions.Insert(index, condition);
                this.listBoxConditions.SelectedIndex = index;
            }
            Lock = false;
            this.RefreshButtonStates();
            this.UpdateNumbers();
        }

        /// <summary>
        /// Mirrors ButtonMoveUp_Click, moving one slot down. The button is enabled only above the
        /// last row, which keeps index + 1 within range for the Insert calls.
        /// </summary>
        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            Lock = true;
            var index = this.listBoxConditions.SelectedIndex;

            if (index >= 0)
            {
                var item = this.listBoxConditions.Items[index];
                var condition = this.conditions[index];
                this.listBoxConditions.Items.RemoveAt(index);
                this.conditions.RemoveAt(index);
                index++;
                this.listBoxConditions.Items.Insert(index, item);
                this.conditions.Insert(index, condition);
                this.listBoxConditions.SelectedIndex = index;
            }
            Lock = false;
            this.RefreshButtonStates();
            this.UpdateNumbers();
        }

        /// <summary>
        /// Each add handler appends a default entry of its type, which opens its editor, then
        /// resets the Add button and the button states.
        /// </summary>
        private void ButtonHightlight_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevelHightlightItem();
            this.ApplyNewItem();
        }

        private void ButtonDataBar_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevelDataBarItem();
            this.ApplyNewItem();
        }

        private void ButtonColorScale_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevelColorScaleItem();
            this.ApplyNewItem();
        }

        private void ButtonIconSet_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevelIconSetItem();
            this.ApplyNewItem();
        }
        #endregion
    }
}
