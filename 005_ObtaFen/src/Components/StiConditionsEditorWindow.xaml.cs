/*
 * Runs a dialog that edits a working copy of a component's conditional-formatting conditions:
 * highlight conditions (single or multi-filter), data bars, color scales and icon sets. The
 * constructor clones each incoming condition into Conditions, and Window_Loaded fills the tree
 * with one numbered node per condition in the same order. Because tree item i always stands for
 * Conditions[i], every add, move and delete handler changes both lists together and then renumbers
 * the headers. When the selection changes, the editor panel in presenterConditions is saved back
 * into Conditions at the matching index, and a new panel is built for the newly selected
 * condition. OK saves the open panel the same way, calls the designer's undo save, marks the
 * report modified, refreshes the designer and sets DialogResult; Cancel and Escape only close the
 * window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Wpf;
using StiBrushType = Stimulsoft.Report.Components.StiBrushType;
using StiTextBox = Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox;
using StiColorHelper = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper;

namespace ObtaFen.Components
{
    public sealed partial class StiConditionsEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Designer host for this dialog. ButtonOK_Click calls its undo save and refresh, and each
        /// filter row is built with it.
        /// </summary>
        internal StiDesignerControl designerControl;
        /// <summary>
        /// Report being designed. Style names are looked up in its Styles, and its
        /// Designer.DesignerControl is passed to the expression packer.
        /// </summary>
        internal StiReport report;
        /// <summary>
        /// Raised by the move handlers while they remove and reinsert a tree node. During that time
        /// TreeViewConditions_SelectedItemChanged returns at once, so it neither saves the open
        /// panel nor rebuilds it while indexes are shifting.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// Component whose conditions are being edited. Its type decides AllowExpression, and it is
        /// handed to the highlight and data bar panels.
        /// </summary>
        internal StiComponent component;
        /// <summary>
        /// Holds a StiCloudDataBuilderEx created in the constructor.
        /// </summary>
        internal StiCloudDataBuilderEx dataBuilder;
        #endregion
        /// <summary>
        /// True only when the edited component is a StiText. When false, the constructor disables
        /// the data bar, color scale and icon set add buttons, and the value is passed to every
        /// highlight panel.
        /// </summary>
        internal bool AllowExpression
        {
            get;
            private set;
        }

        /// <summary>
        /// Working copy edited by the dialog. Its order must match treeViewConditions.Items one to
        /// one, because handlers look up conditions by tree index.
        /// </summary>
        internal StiConditionsCollection Conditions
        {
            get; 
            private set;
        }
        #region UpdateNumbers
        /// <summary>
        /// Rewrites the "n. " prefix in each node header after a reorder or delete. It relies on
        /// the layout from CreateContent, where child 0 of the header StackPanel is the number
        /// TextBlock. For example, after deleting the second of three nodes, the remaining two read
        /// "1. " and "2. ".
        /// </summary>
        private void UpdateNumbers()
        {
            int number = 1;
            foreach (StiTreeViewItem node in treeViewConditions.Items)
            {
                var stackPanel = (StackPanel)node.Header;
                var numberTextBlock = (TextBlock)stackPanel.Children[0];
                numberTextBlock.Text = number.ToString() + ". ";
                number++;
            }
        }
        #endregion
        #region CreateContent
        /// <summary>
        /// Builds a node header as a number plus a label. The number is the current item count plus
        /// one, so this must be called before the node is added; with two nodes already in the tree
        /// the new header reads "3. ". Hit testing is turned off so mouse clicks reach the tree
        /// item itself.
        /// </summary>
        private StackPanel CreateContent(string text)
        {
            StackPanel stackPanel = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                IsHitTestVisible = false
            };

            // The number always goes in as child 0, which is the slot UpdateNumbers expects to
            // find and overwrite.
            var textBlockNumber = new TextBlock
            {
                Text = (treeViewConditions.Items.Count + 1).ToString() + ". ",
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(2, 0, 2, 0)
            };

            var textBlock = new TextBlock
            {
                Text = text,
                VerticalAlignment = VerticalAlignment.Center
            };

            stackPanel.Children.Add(textBlockNumber);
            stackPanel.Children.Add(textBlock);

            return stackPanel;
        }
        #endregion
        #region Level Hightlight

        #region AddLevelHightlightItem
        /// <summary>
        /// Appends a new highlight condition with default values and selects it. The condition is
        /// added to Conditions before its node enters the tree and is selected, so when the
        /// selection handler reads Conditions at the node's index, the entry already exists.
        /// </summary>
        private void AddLevelHightlightItem()
        {
            // Defaults are a Value filter, EqualTo, String data type, empty column and values, red
            // text on a transparent background and an 8-point Arial font. The expression is built
            // by unpacking an empty string through the designer.
            var condition = new StiCondition(StiFilterItem.Value, string.Empty, StiFilterCondition.EqualTo, string.Empty, string.Empty, StiFilterDataType.String, StiExpressionPacker.UnPackExpression(string.Empty, report.Designer.DesignerControl, false), System.Drawing.Color.Red, System.Drawing.Color.Transparent, new System.Drawing.Font("Arial", 8), true, false, string.Empty)
            {
                BorderSides = StiConditionBorderSides.NotAssigned,
                Permissions = StiConditionPermissions.All,
                Style = string.Empty,
                Tag = null
            };

            // The node's Tag holds the condition, but deletion and selection both work from the
            // node's position in the tree, not from this Tag.
            var node = new StiTreeViewItemWithDelete
            {
                Header = CreateContent(StiLocalization.Get("PropertyMain", "HighlightCondition")),
                Tag = condition
            };
            node.DeleteClick += this.Node_DeleteClick;

            // Adding to Conditions first keeps both lists the same length at the moment the node
            // is selected below.
            Conditions.Add(condition);

            treeViewConditions.Items.Add(node);
            // Selecting the node is what leads to its editor panel being built.
            node.IsSelected = true;
        }
        #endregion

        #region AddLevelHightlight
        /// <summary>
        /// Shows a single-filter StiCondition. It builds the highlight panel and then adds exactly
        /// one filter row holding the condition's item, comparison, column, values, data type and
        /// expression.
        /// </summary>
        private StiConditionZoneControl AddLevelHightlight(string item, string condition, string column, string value1, string value2, string dataType, string expression,
            System.Drawing.Color textColor, System.Drawing.Color backColor, System.Drawing.Font font, bool enabled, bool allowExpression, string assignExpression, object tag, string style,
            StiConditionBorderSides sides, StiConditionPermissions perms, bool breakIfTrue)
        {
            // A single StiCondition has only one filter, so And mode is passed as a fixed value.
            var zoneControl = AddLevelHightlightControl(textColor, backColor, font, enabled, StiFilterMode.And, allowExpression, assignExpression, style, sides, perms, breakIfTrue);
            zoneControl.Tag = tag;

            var precond = AddLevelFilterCondition(item, condition, column, value1, value2, dataType, expression);
            // Linking the row back to its panel lets PanelItem_DeleteClick find the panel that
            // owns the row.
            precond.conditionZoneControl = zoneControl;
            zoneControl.panelConditions.Items.Add(precond.itemView);
            // Refreshes the panel's state now that its row list has changed.
            zoneControl.UpdateStates();

            // BuildCondition replaces the Tag set here with the condition object itself once this
            // returns.
            return zoneControl;
        }

        /// <summary>
        /// Creates the highlight panel, fills every control from the given values and places it in
        /// presenterConditions. blockUpdateSample stays raised while the controls are filled and is
        /// lowered before a single explicit UpdateSample call at the end.
        /// </summary>
        private StiConditionZoneControl AddLevelHightlightControl(System.Drawing.Color textColor, System.Drawing.Color backColor, System.Drawing.Font font, bool enabled, StiFilterMode filterMode, 
            bool canAssignExpression, string assignExpression, string style, StiConditionBorderSides sides, StiConditionPermissions perms, bool breakIfTrue)
        {
            var zoneControl = new StiConditionZoneControl((StiConditionsEditorWindow)this, this.report, this.AllowExpression, this.component, sides);
            // ButtonAddLevel_Click reads the panel from the clicked button's Tag, so the panel's
            // add-level button must carry the panel in its Tag.
            zoneControl.buttonAddLevel.Click += ButtonAddLevel_Click;

            zoneControl.blockUpdateSample = true;
            zoneControl.buttonTextColor.SelectedColor = StiColorHelper.ColorToWpfColor(textColor);
            zoneControl.buttonBackColor.SelectedColor = StiColorHelper.ColorToWpfColor(backColor);
            zoneControl.SelectedFont = font;
            zoneControl.comboBoxFont.SelectedFont = font.Name;
            zoneControl.comboBoxFontSize.Text = font.Size.ToString();
            zoneControl.checkBoxEnabled.IsChecked = enabled;
            // Each font style flag is tested bitwise. For example, Bold|Italic checks both the
            // bold and italic buttons and leaves underline unchecked.
            zoneControl.buttonFontStyleBold.IsChecked = (font.Style & System.Drawing.FontStyle.Bold) > 0;
            zoneControl.buttonFontStyleItalic.IsChecked = (font.Style & System.Drawing.FontStyle.Italic) > 0;
            zoneControl.buttonFontStyleUnderline.IsChecked = (font.Style & System.Drawing.FontStyle.Underline) > 0;
            zoneControl.checkBoxCanAssignExpression.IsChecked = canAssignExpression;
            zoneControl.textBoxAssignExpression.Text = assignExpression;
            // Each permission button is checked when its flag is present in perms. With
            // StiConditionPermissions.All, every one of these buttons starts checked.
            zoneControl.buttonItemAllowFontName.IsChecked = (perms & StiConditionPermissions.FontName) > 0;
            zoneControl.buttonItemAllowFontSize.IsChecked = (perms & StiConditionPermissions.FontSize) > 0;
            zoneControl.buttonItemAllowFontBold.IsChecked = (perms & StiConditionPermissions.FontStyleBold) > 0;
            zoneControl.buttonItemAllowFontItalic.IsChecked = (perms & StiConditionPermissions.FontStyleItalic) > 0;
            zoneControl.buttonItemAllowFontUnderline.IsChecked = (perms & StiConditionPermissions.FontStyleUnderline) > 0;
            zoneControl.buttonItemAllowFontStrikeout.IsChecked = (perms & StiConditionPermissions.FontStyleStrikeout) > 0;
            zoneControl.buttonItemAllowTextColor.IsChecked = (perms & StiConditionPermissions.TextColor) > 0;
            zoneControl.buttonItemAllowBackColor.IsChecked = (perms & StiConditionPermissions.BackColor) > 0;
            zoneControl.buttonItemAllowBorders.IsChecked = (perms & StiConditionPermissions.Borders) > 0;
            // Unlike the permission buttons above, this one is checked when the Enabled flag is
            // absent from perms.
            zoneControl.buttonItemAllowEnabled.IsChecked = (perms & StiConditionPermissions.Enabled) == 0;
            // Called only after every permission button has been set, so it sees the complete set
            // of permissions.
            zoneControl.CheckAllows();

            // Resolves the style name in two steps: first an exact match among the report's
            // styles, then a designer-wide style whose name wrapped in "##" equals the value. For
            // example, "##Style1##" matches a designer style named "Style1". An empty name leaves
            // SelectedStyle unset.
            if (!string.IsNullOrEmpty(style))
            {
                foreach (StiBaseStyle item in this.report.Styles)
                {
                    if (item.Name == style)
                    {
                        zoneControl.SelectedStyle = item;
                        break;
                    }
                }

                // The designer-wide styles are searched only when the report's own styles gave no
                // match.
                if (zoneControl.SelectedStyle == null)
                {
                    foreach (StiBaseStyle item in StiOptions.Designer.Styles)
                    {
                        if ("##" + item.Name + "##" == style)
                        {
                            zoneControl.SelectedStyle = item;
                            break;
                        }
                    }
                }
            }

            // Exactly one radio button is checked, according to the filter mode.
            zoneControl.radioButtonAnd.IsChecked = filterMode == StiFilterMode.And;
            zoneControl.radioButtonOr.IsChecked = filterMode == StiFilterMode.Or;
            zoneControl.checkBoxBreakIfTrue.IsChecked = breakIfTrue;

            // The panel is shown before the block is lifted, so the single sample update below
            // runs on a panel that is already displayed.
            this.presenterConditions.Content = zoneControl;
            zoneControl.blockUpdateSample = false;
            zoneControl.UpdateSample();

            return zoneControl;
        }
        #endregion
        #endregion

        #region Level DataBar
        #region AddLevelDataBarItem
        /// <summary>
        /// Appends a data bar condition with default values and selects it, in the same
        /// add-then-select order as the highlight case. Defaults are a gradient brush, green for
        /// positive and red for negative, no border, dark green and dark red border colors, default
        /// direction, and automatic minimum 0 and maximum 100.
        /// </summary>
        private void AddLevelDataBarItem()
        {
            var condition = new StiDataBarCondition(string.Empty, StiBrushType.Gradient, System.Drawing.Color.Green,
                System.Drawing.Color.Red, false, System.Drawing.Color.DarkGreen, System.Drawing.Color.DarkRed, StiDataBarDirection.Default,
                StiMinimumType.Auto, 0, StiMaximumType.Auto, 100)
            {
                Tag = null
            };

            var node = new StiTreeViewItemWithDelete
            {
                Header = CreateContent(StiLocalization.Get("PropertyMain", "DataBarCondition")),
                Tag = condition
            };
            node.DeleteClick += this.Node_DeleteClick;


            // Conditions must gain the entry before the node is selected, so the selection handler
            // finds it at the node's index.
            Conditions.Add(condition);

            treeViewConditions.Items.Add(node);
            node.IsSelected = true;
        }
        #endregion

        #region AddLevelDataBarControl
        /// <summary>
        /// Creates the data bar panel, repopulates each combo box and selects the entry for each
        /// enum value, then shows the panel and draws its sample. The entry positions are: brush 0
        /// Solid, 1 Gradient; borders 0 None, 1 Solid; direction 0 Default, 1 LeftToRight, 2
        /// RightToLeft; minimum and maximum 0 Auto, 1 Percent, 2 Value, 3 Minimum or Maximum; shape
        /// 0 Rectangle, 1 Arrow, 2 Banner.
        /// </summary>
        private StiDataBarConditionZoneControl AddLevelDataBarControl(string column, StiBrushType brushType, System.Drawing.Color positiveColor, System.Drawing.Color negativeColor,
                bool showBorder, System.Drawing.Color positiveBorderColor, System.Drawing.Color negativeBorderColor, StiDataBarDirection direction, StiMinimumType minimum,
                float minimumValue, StiMaximumType maximum, float maximumValue, object tag, int padding, int cornerRadius, StiDataBarTextPlacement textPlacement, StiDataBarShape shape)
        {
            var zoneControl = new StiDataBarConditionZoneControl(this.component as StiText, this);
            zoneControl.Tag = tag;

            zoneControl.comboBoxBrush.Items.Clear();
            zoneControl.comboBoxBrush.Items.Add(StiLocalization.Get("Report", "StiSolidBrush"));
            zoneControl.comboBoxBrush.Items.Add(StiLocalization.Get("Report", "StiGradientBrush"));
            // Any brush type other than Gradient shows as the Solid entry.
            zoneControl.comboBoxBrush.SelectedIndex = brushType == StiBrushType.Gradient ? 1 : 0;

            zoneControl.comboBoxBorders.Items.Clear();
            zoneControl.comboBoxBorders.Items.Add(StiLocalization.Get("PropertyEnum", "StiPenStyleNone"));
            zoneControl.comboBoxBorders.Items.Add(StiLocalization.Get("PropertyEnum", "StiPenStyleSolid"));
            zoneControl.comboBoxBorders.SelectedIndex = showBorder ? 1 : 0;

            zoneControl.comboBoxDirection.Items.Clear();
            zoneControl.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyMain", "Default"));
            zoneControl.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionLeftToRight"));
            zoneControl.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionRightToLeft"));

            // These are separate if statements, not an else chain. A direction matching none of
            // them leaves the combo with no selection after the Clear above.
            if (direction == StiDataBarDirection.Default)
                zoneControl.comboBoxDirection.SelectedIndex = 0;
            if (direction == StiDataBarDirection.LeftToRight)
                zoneControl.comboBoxDirection.SelectedIndex = 1;
            if (direction == StiDataBarDirection.RighToLeft)
                zoneControl.comboBoxDirection.SelectedIndex = 2;

            zoneControl.comboBoxMinimum.Items.Clear();
            zoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            zoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            zoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            zoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Minimum"));
            if (minimum == StiMinimumType.Auto)
                zoneControl.comboBoxMinimum.SelectedIndex = 0;
            if (minimum == StiMinimumType.Percent)
                zoneControl.comboBoxMinimum.SelectedIndex = 1;
            if (minimum == StiMinimumType.Value)
                zoneControl.comboBoxMinimum.SelectedIndex = 2;
            if (minimum == StiMinimumType.Minimum)
                zoneControl.comboBoxMinimum.SelectedIndex = 3;
            // The value is formatted with the current culture, so a value of 12.5 appears as
            // "12,5" under a culture that uses a decimal comma.
            zoneControl.textBoxMinimum.Text = minimumValue.ToString();

            zoneControl.comboBoxMaximum.Items.Clear();
            zoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            zoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            zoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            zoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Maximum"));
            if (maximum == StiMaximumType.Auto)
                zoneControl.comboBoxMaximum.SelectedIndex = 0;
            if (maximum == StiMaximumType.Percent)
                zoneControl.comboBoxMaximum.SelectedIndex = 1;
            if (maximum == StiMaximumType.Value)
                zoneControl.comboBoxMaximum.SelectedIndex = 2;
            if (maximum == StiMaximumType.Maximum)
                zoneControl.comboBoxMaximum.SelectedIndex = 3;
            zoneControl.textBoxMaximum.Text = maximumValue.ToString();

            // The shape combo's repopulation and selection are wrapped in WPF's BeginInit/EndInit
            // initialization pair.
            zoneControl.comboBoxShape.BeginInit();
            zoneControl.comboBoxShape.Items.Clear();
            zoneControl.comboBoxShape.Items.Add(StiLocalization.Get("PropertyEnum", "StiDataBarShapeRectangle"));
            zoneControl.comboBoxShape.Items.Add(StiLocalization.Get("PropertyEnum", "StiDataBarShapeArrow"));
            zoneControl.comboBoxShape.Items.Add(StiLocalization.Get("PropertyEnum", "StiDataBarShapeBanner"));
            if (shape == StiDataBarShape.Rectangle)
                zoneControl.comboBoxShape.SelectedIndex = 0;
            if (shape == StiDataBarShape.Arrow)
                zoneControl.comboBoxShape.SelectedIndex = 1;
            if (shape == StiDataBarShape.Banner)
                zoneControl.comboBoxShape.SelectedIndex = 2;
            zoneControl.comboBoxShape.EndInit();

            zoneControl.numBoxPadding.Value = padding;
            zoneControl.numBoxCornerRadius.Value = cornerRadius;
            // Overlay checks its own radio button; every other placement checks Inside.
            if (textPlacement == StiDataBarTextPlacement.Overlay)
                zoneControl.radioButtonOverlay.IsChecked = true;
            else
                zoneControl.radioButtonInside.IsChecked = true;

            // An empty column is shown as the NoColumn placeholder text, so the drop-down never
            // shows a blank header.
            if (string.IsNullOrEmpty(column))
                column = StiCloudDataBuilderEx.NoColumn;

            zoneControl.dropDownButtonColumnRun.Header = column;
            zoneControl.colorBoxPositiveColor.SelectedColor = StiColorHelper.ColorToWpfColor(positiveColor);
            zoneControl.colorBoxNegativeColor.SelectedColor = StiColorHelper.ColorToWpfColor(negativeColor);
            zoneControl.colorBoxPositiveBorderColor.SelectedColor = StiColorHelper.ColorToWpfColor(positiveBorderColor);
            zoneControl.colorBoxNegativeBorderColor.SelectedColor = StiColorHelper.ColorToWpfColor(negativeBorderColor);

            // The panel replaces whatever editor was shown before, and the sample is drawn only
            // after every control has been set.
            this.presenterConditions.Content = zoneControl;
            zoneControl.UpdateSample();

            return zoneControl;
        }
        #endregion
        #endregion

        #region Level ColorScale

        #region AddLevelColorScaleItem
        /// <summary>
        /// Appends a color scale condition with default values and selects it. Defaults are a
        /// two-color scale using red, yellow and green, with automatic minimum 0, midpoint 50 and
        /// maximum 100.
        /// </summary>
        private void AddLevelColorScaleItem()
        {
            var condition = new StiColorScaleCondition(string.Empty, StiColorScaleType.Color2, System.Drawing.Color.Red,
                System.Drawing.Color.Yellow, System.Drawing.Color.Green, StiMinimumType.Auto, 0, StiMidType.Auto, 50, StiMaximumType.Auto, 100)
            {
                Tag = null
            };

            var node = new StiTreeViewItemWithDelete
            {
                Header = CreateContent(StiLocalization.Get("PropertyMain", "ColorScaleCondition")),
                Tag = condition
            };
            node.DeleteClick += this.Node_DeleteClick;

            Conditions.Add(condition);

            treeViewConditions.Items.Add(node);
            node.IsSelected = true;
        }
        #endregion

        #region AddLevelColorScaleControl
        /// <summary>
        /// Creates the color scale panel. Scale type, minimum, midpoint and maximum each map to a
        /// combo box, next to a value box and a color box. These combos offer only Auto, Percent
        /// and Value at indexes 0 to 2, so a minimum or maximum of any other type leaves its combo
        /// with no selection.
        /// </summary>
        private StiColorScaleConditionZoneControl AddLevelColorScaleControl(string column, StiColorScaleType scaleType, System.Drawing.Color minimumColor, System.Drawing.Color midColor,
                System.Drawing.Color maximumColor, StiMinimumType minimum, float minimumValue, StiMidType mid, float midValue, StiMaximumType maximum, float maximumValue, object tag)
        {
            var zoneControl = new StiColorScaleConditionZoneControl(this)
            {
                Tag = tag
            };

            zoneControl.comboBoxScaleType.Items.Clear();
            zoneControl.comboBoxScaleType.Items.Add(StiLocalization.Get("PropertyEnum", "StiColorScaleTypeColor2"));
            zoneControl.comboBoxScaleType.Items.Add(StiLocalization.Get("PropertyEnum", "StiColorScaleTypeColor3"));
            // Color2 selects index 0; any other scale type selects index 1.
            zoneControl.comboBoxScaleType.SelectedIndex = scaleType == StiColorScaleType.Color2 ? 0 : 1;

            zoneControl.comboBoxMinimum.Items.Clear();
            zoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            zoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            zoneControl.comboBoxMinimum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            if (minimum == StiMinimumType.Auto)
                zoneControl.comboBoxMinimum.SelectedIndex = 0;
            if (minimum == StiMinimumType.Percent)
                zoneControl.comboBoxMinimum.SelectedIndex = 1;
            if (minimum == StiMinimumType.Value)
                zoneControl.comboBoxMinimum.SelectedIndex = 2;
            zoneControl.textBoxMinimum.Text = minimumValue.ToString();
            zoneControl.colorBoxMinimum.SelectedColor = StiColorHelper.ColorToWpfColor(minimumColor);

            zoneControl.comboBoxMid.Items.Clear();
            zoneControl.comboBoxMid.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            zoneControl.comboBoxMid.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            zoneControl.comboBoxMid.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            if (mid == StiMidType.Auto)
                zoneControl.comboBoxMid.SelectedIndex = 0;
            if (mid == StiMidType.Percent)
                zoneControl.comboBoxMid.SelectedIndex = 1;
            if (mid == StiMidType.Value)
                zoneControl.comboBoxMid.SelectedIndex = 2;
            zoneControl.textBoxMid.Text = midValue.ToString();
            zoneControl.colorBoxMid.SelectedColor = StiColorHelper.ColorToWpfColor(midColor);

            zoneControl.comboBoxMaximum.Items.Clear();
            zoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            zoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            zoneControl.comboBoxMaximum.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            if (maximum == StiMaximumType.Auto)
                zoneControl.comboBoxMaximum.SelectedIndex = 0;
            if (maximum == StiMaximumType.Percent)
                zoneControl.comboBoxMaximum.SelectedIndex = 1;
            if (maximum == StiMaximumType.Value)
                zoneControl.comboBoxMaximum.SelectedIndex = 2;
            zoneControl.textBoxMaximum.Text = maximumValue.ToString();
            zoneControl.colorBoxMaximum.SelectedColor = StiColorHelper.ColorToWpfColor(maximumColor);


            // As in the other panels, an empty column is replaced by the NoColumn placeholder
            // text.
            if (string.IsNullOrEmpty(column))
                column = StiCloudDataBuilderEx.NoColumn;

            zoneControl.dropDownButtonColumnRun.Header = column;

            // The sample is drawn after the panel has been placed in the presenter.
            this.presenterConditions.Content = zoneControl;
            zoneControl.UpdateSample();

            return zoneControl;
        }
        #endregion
        #endregion

        #region Level IconSet

        #region AddLevelIconSetItem
        /// <summary>
        /// Appends an icon set condition with default values and selects it. The defaults use the
        /// Ratings5 set aligned middle-left with three rows: at least 67 percent, at least 33
        /// percent and at least 0 percent. Rows four and five are null, so SetItemToIconSetControl
        /// hides them.
        /// </summary>
        private void AddLevelIconSetItem()
        {
            var condition = new StiIconSetCondition(string.Empty, StiIconSet.Ratings5, System.Drawing.ContentAlignment.MiddleLeft,
                    new StiIconSetItem(StiIcon.Rating0, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percent, 67),
                    new StiIconSetItem(StiIcon.Rating2, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percent, 33),
                    new StiIconSetItem(StiIcon.Rating4, StiIconSetOperation.MoreThanOrEqual, StiIconSetValueType.Percent, 0),
                    null, null)
            {
                Tag = null
            };

            var node = new StiTreeViewItemWithDelete
            {
                Header = CreateContent(StiLocalization.Get("PropertyMain", "IconSetCondition")),
                Tag = condition
            };
            node.DeleteClick += this.Node_DeleteClick;

            Conditions.Add(condition);

            treeViewConditions.Items.Add(node);
            node.IsSelected = true;
        }
        #endregion

        #region AddLevelIconSetControl
        /// <summary>
        /// Creates the icon set panel. The icon set enum goes into the button's Tag and its picture
        /// into the Header. Alignment is chosen by localized text, and each of the five item rows
        /// is filled or hidden.
        /// </summary>
        private StiIconSetConditionZoneControl AddLevelIconSetControl(string column, StiIconSet iconSet, System.Drawing.ContentAlignment contentAlignment, StiIconSetItem item1,
            StiIconSetItem item2, StiIconSetItem item3, StiIconSetItem item4, StiIconSetItem item5, object tag, bool applyDefault)
        {
            var zoneControl = new StiIconSetConditionZoneControl(this);
            zoneControl.Tag = tag;

            zoneControl.buttonIconSet.Tag = iconSet;
            // The Tag keeps the enum value that the panel reads later, while the Header only
            // displays the set.
            zoneControl.buttonIconSet.Header = zoneControl.GetIconSet(iconSet);

            zoneControl.comboBoxAlignment.Items.Clear();
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"));
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"));
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"));
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"));
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"));
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"));
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"));
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"));
            zoneControl.comboBoxAlignment.Items.Add(StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"));

            // Selection is by the same localized string that was added to the combo, so both
            // lookups must use identical keys. An alignment missing from this chain leaves nothing
            // selected.
            if (contentAlignment == System.Drawing.ContentAlignment.TopLeft)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");
            else if (contentAlignment == System.Drawing.ContentAlignment.TopCenter)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");
            else if (contentAlignment == System.Drawing.ContentAlignment.TopRight)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");
            else if (contentAlignment == System.Drawing.ContentAlignment.MiddleLeft)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");
            else if (contentAlignment == System.Drawing.ContentAlignment.MiddleCenter)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");
            else if (contentAlignment == System.Drawing.ContentAlignment.MiddleRight)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");
            else if (contentAlignment == System.Drawing.ContentAlignment.BottomLeft)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");
            else if (contentAlignment == System.Drawing.ContentAlignment.BottomCenter)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");
            else if (contentAlignment == System.Drawing.ContentAlignment.BottomRight)
                zoneControl.comboBoxAlignment.SelectedItem = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");

            // A null item collapses its row. This is how an icon set with fewer than five items is
            // represented.
            SetItemToIconSetControl(item1, zoneControl.panelItem1, zoneControl.buttonIcon1, zoneControl.comboBoxOperation1, zoneControl.comboBoxType1, zoneControl.textBoxValue1);
            SetItemToIconSetControl(item2, zoneControl.panelItem2, zoneControl.buttonIcon2, zoneControl.comboBoxOperation2, zoneControl.comboBoxType2, zoneControl.textBoxValue2);
            SetItemToIconSetControl(item3, zoneControl.panelItem3, zoneControl.buttonIcon3, zoneControl.comboBoxOperation3, zoneControl.comboBoxType3, zoneControl.textBoxValue3);
            SetItemToIconSetControl(item4, zoneControl.panelItem4, zoneControl.buttonIcon4, zoneControl.comboBoxOperation4, zoneControl.comboBoxType4, zoneControl.textBoxValue4);
            SetItemToIconSetControl(item5, zoneControl.panelItem5, zoneControl.buttonIcon5, zoneControl.comboBoxOperation5, zoneControl.comboBoxType5, zoneControl.textBoxValue5);

            if (string.IsNullOrEmpty(column))
                column = StiCloudDataBuilderEx.NoColumn;

            zoneControl.dropDownButtonColumnRun.Header = column;

            // When requested, the Ratings5 set is applied after the rows are filled and so
            // overrides them.
            if (applyDefault)
                zoneControl.ApplyIconSet(StiIconSet.Ratings5);

            this.presenterConditions.Content = zoneControl;

            return zoneControl;
        }
        #endregion

        #region SetItemToIconSetControl
        /// <summary>
        /// Copies one icon set item into its row controls, or resets and collapses the row when the
        /// item is null. Operation index 1 means MoreThan and 0 means MoreThanOrEqual. The type
        /// combo is 0 for Percent and 1 for Value. GetItemFromIconSetControl reads back with the
        /// same mapping.
        /// </summary>
        private void SetItemToIconSetControl(StiIconSetItem item, Panel panel, DropDownButtonBase buttonIcon, StiComboBox comboBoxOperation, StiComboBox comboBoxType, StiTextBox textBoxValue)
        {
            if (item != null)
            {
                buttonIcon.Tag = item.Icon;
                buttonIcon.Header = StiWpfIconSetHelper.GetImage(item.Icon);
                comboBoxOperation.SelectedIndex = item.Operation == StiIconSetOperation.MoreThan ? 1 : 0;
                // The type combo is repopulated only when an item is present. In the null branch
                // its current entries are left as they are.
                comboBoxType.Items.Clear();
                comboBoxType.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
                comboBoxType.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
                comboBoxType.SelectedIndex = item.ValueType == StiIconSetValueType.Percent ? 0 : 1;
                textBoxValue.Text = item.Value.ToString();

                panel.Visibility = Visibility.Visible;
            }
            else
            {
                // StiIcon.None in the Tag together with a collapsed panel marks the row as unused.
                buttonIcon.Tag = StiIcon.None;
                buttonIcon.Header = null;
                comboBoxOperation.SelectedIndex = 0;
                comboBoxType.SelectedIndex = 0;
                textBoxValue.Text = "0";

                panel.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region GetItemFromIconSetControl
        /// <summary>
        /// Reads one row back into an icon set item, the reverse of SetItemToIconSetControl. A
        /// collapsed row returns null, so rows hidden in the panel become empty item slots in the
        /// saved condition.
        /// </summary>
        internal StiIconSetItem GetItemFromIconSetControl(Panel panel, DropDownButtonBase buttonIcon, StiComboBox comboBoxOperation, StiComboBox comboBoxType, StiTextBox textBoxValue)
        {
            if (panel.Visibility == Visibility.Collapsed) return null;

            var item = new StiIconSetItem
            {
                Icon = (StiIcon)buttonIcon.Tag,
                Operation = comboBoxOperation.SelectedIndex == 0 ? StiIconSetOperation.MoreThanOrEqual : StiIconSetOperation.MoreThan,
                ValueType = comboBoxType.SelectedIndex == 0 ? StiIconSetValueType.Percent : StiIconSetValueType.Value          
            };

            float value;
            // Parsed with the current culture. Text that does not parse, such as "abc", leaves the
            // item with whatever Value it was created with.
            if (float.TryParse(textBoxValue.Text, out value))         
                item.Value = value;

            return item;
        }
        #endregion

        #region AddLevelIconSet
        /// <summary>
        /// Builds the icon set panel for an existing condition. The inner call always gets false
        /// for the default flag, and the Ratings5 default is applied here instead. The panel is
        /// then placed in the presenter.
        /// </summary>
        private StiIconSetConditionZoneControl AddLevelIconSet(string column, StiIconSet iconSet, System.Drawing.ContentAlignment contentAlignment, StiIconSetItem item1,
            StiIconSetItem item2, StiIconSetItem item3, StiIconSetItem item4, StiIconSetItem item5, object tag, bool applyDefault)
        {
            var zoneControl = AddLevelIconSetControl(column, iconSet, contentAlignment, item1, item2, item3, item4, item5, tag, false);

            if (applyDefault)
                zoneControl.ApplyIconSet(StiIconSet.Ratings5);

            this.presenterConditions.Content = zoneControl;

            return zoneControl;
        }
        #endregion
        #endregion

        #region AddLevelFilterCondition
        /// <summary>
        /// Adds new condition level.
        /// </summary>
        private StiConditionItemZoneControl AddLevelFilterCondition(string item, string condition, string column, string value1, string value2, string dataType, string expression)
        {
            // Creates one filter row. The item, condition and data type arguments are matched
            // against the combo boxes as text, so callers must pass the localized display strings,
            // such as those returned by ConvertConditionToString.
            var itemView = new StiConditionItemZoneControl(this, this.designerControl, this.report);
            itemView.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            itemView.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            // Setting Text picks the matching localized entry added just above.
            itemView.comboBoxItem.Text = item;

            // The NoColumn placeholder stands in for an empty column. GetFilterCondition turns it
            // back into an empty string.
            if (string.IsNullOrEmpty(column))
                column = StiCloudDataBuilderEx.NoColumn;

            itemView.dropDownButtonColumnRun.Header = column;
            itemView.textBoxExpression.Text = expression;

            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            itemView.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));

            itemView.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            itemView.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            itemView.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            itemView.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            itemView.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));
            // The data type is set before the values, because the comparison below is made against
            // the localized DateTime name.
            itemView.comboBoxDataType.Text = dataType;

            // Date values are written while the WinForms application culture is switched to
            // English, and the previous culture is restored in finally. GetFilterCondition reads
            // the dates back under the same English culture, so the text round-trips in one
            // format. Any exception while setting them is swallowed, which leaves the date boxes
            // unset.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var postCulture = System.Windows.Forms.Application.CurrentCulture;

                try
                {
                    System.Windows.Forms.Application.CurrentCulture = Stimulsoft.Base.StiCultureInfo.GetEN(false);
                    itemView.textBoxValue1.Text = value1;
                    itemView.textBoxValue2.Text = value2;
                }
                catch { }

                finally
                {
                    System.Windows.Forms.Application.CurrentCulture = postCulture;
                }
            }
            else
            {
                // The first value goes into both the text box and the boolean combo, since the row
                // chooses which of the two is visible.
                itemView.tbValue1.Text = value1;
                itemView.comboBoxBoolean.Text = value1;
                itemView.tbValue2.Text = value2;
            }

            // The comparison is set last, after the data type and values are in place.
            itemView.comboBoxCondition.Text = condition;

            // The list item's Tag points back to the row, which PanelItem_DeleteClick needs in
            // order to reach the owning panel.
            itemView.itemView.Tag = itemView;
            itemView.itemView.DeleteClick += PanelItem_DeleteClick;

            return itemView;
        }
        #endregion

        #region PanelItem_DeleteClick
        /// <summary>
        /// Removes a filter row only from its panel's list. Conditions does not change until that
        /// panel is saved. The row's conditionZoneControl must already be set, which every code
        /// path that adds a row does.
        /// </summary>
        private void PanelItem_DeleteClick(object sender, EventArgs e)
        {
            var itemView = (StiListBoxItemWithDelete)sender;
            var zoneControl = itemView.Tag as StiConditionItemZoneControl;
            zoneControl.conditionZoneControl.panelConditions.Items.Remove(itemView);
            zoneControl.conditionZoneControl.UpdateStates();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Sets up the dialog for one component's conditions. The passed collection is only read:
        /// each entry is cast to StiFilter and cloned into Conditions, so the window works on the
        /// clones and never writes to the passed collection. An entry that is not a StiFilter makes
        /// the cast throw.
        /// </summary>
        public StiConditionsEditorWindow(StiDesignerControl designerControl, StiReport report, StiConditionsCollection conditions, StiComponent component)
        {
            InitializeComponent();

            // In the XAML designer the constructor stops here, leaving every field and Conditions
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();
            HelpUrl = StiHelpProvider.Report.ConditionalFormatting;

            this.designerControl = designerControl;
            this.report = report;
            this.component = component;

            // Only StiText components get expression support and the three richer condition kinds.
            this.AllowExpression = component is StiText;

            this.dataBuilder = new StiCloudDataBuilderEx();

            // Icons are set before the conditions are copied and the text is localized.
            DoScaling();

            this.Conditions = new StiConditionsCollection();
            foreach (StiBaseCondition condition in conditions)
            {
                this.Conditions.Add((StiBaseCondition)((StiFilter)condition).Clone());
            }
            Localize();

            // For non-text components only the highlight condition can be added. Any existing
            // conditions of other kinds stay editable through the tree.
            if (!AllowExpression)
            {
                this.buttonItemDataBar.IsEnabled = false;
                this.buttonItemColorScale.IsEnabled = false;
                this.buttonItemIconSet.IsEnabled = false;
            }
        }

        #endregion
        #region Methods.Localize
        /// <summary>
        /// Sets the window title and all button and menu text from localization. Every '&amp;'
        /// character is removed from the OK, Cancel and add-condition captions.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormConditions", "title");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.menuAddSeriesLabel.Text = StiLocalization.Get("FormConditions", "AddCondition").Replace("&", string.Empty);

            this.buttonItemHightlight.Header = StiLocalization.Get("PropertyMain", "HighlightCondition");
            this.buttonItemDataBar.Header = StiLocalization.Get("PropertyMain", "DataBarCondition");
            this.buttonItemColorScale.Header = StiLocalization.Get("PropertyMain", "ColorScaleCondition");
            this.buttonItemIconSet.Header = StiLocalization.Get("PropertyMain", "IconSetCondition");
        }
        #endregion

        #region Methods.DoScaling
        /// <summary>
        /// Assigns the images for the four add-condition menu items and the two move buttons.
        /// </summary>
        private void DoScaling()
        {
            this.buttonItemHightlight.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewHighlightCondition());
            this.buttonItemDataBar.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewDataBarCondition());
            this.buttonItemColorScale.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewColorScaleCondition());
            this.buttonItemIconSet.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewIconSetCondition());
            this.buttonMoveDown.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.MoveDown());
            this.buttonMoveUp.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.MoveUp());
        }
        #endregion

        #region Methods.RefreshButtonStates
        /// <summary>
        /// Enables the move buttons according to the selected position. For example, with three
        /// nodes and the first one selected, Up is disabled and Down is enabled. With no selection,
        /// or only one node, both are disabled.
        /// </summary>
        private void RefreshButtonStates()
        {
            if (this.treeViewConditions.SelectedItem == null)
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
                return;
            }

            int index = this.treeViewConditions.Items.IndexOf(this.treeViewConditions.SelectedItem);

            if (this.treeViewConditions.Items.Count > 1)
            {
                this.buttonMoveUp.IsEnabled = index > 0;
                this.buttonMoveDown.IsEnabled = index < this.treeViewConditions.Items.Count - 1;
            }
            else
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
        }
        #endregion

        #region Methods.GetFilterCondition
        /// <summary>
        /// Reads one filter row into a StiFilter. The column placeholder becomes an empty string,
        /// and the comparison and data type are converted from their localized text. The expression
        /// is wrapped in braces: "Sum(x) &gt; 5" becomes "{Sum(x) &gt; 5}".
        /// </summary>
        internal StiFilter GetFilterCondition(StiConditionItemZoneControl control)
        {
            StiFilterItem item = StiFilterItem.Value;
            string value1 = control.tbValue1.Text;
            // When the boolean combo is visible, its text is used as the first value instead of
            // the text box.
            if (control.comboBoxBoolean.Visibility == Visibility.Visible)
                value1 = control.comboBoxBoolean.Text;
            string value2 = control.tbValue2.Text;
            string expression = "{" + control.textBoxExpression.Text + "}";
            string column = ((DropDownButtonBase)control.dropDownButtonColumnRun).Header.ToString();
            // The NoColumn placeholder is stored as no column at all.
            if (column == StiCloudDataBuilderEx.NoColumn) column = string.Empty;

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

            // The comparison comes from the combo's localized text, the inverse of
            // ConvertConditionToString used when the row was built.
            StiFilterCondition condition = StiFilterHelper.ConvertStringToCondition(control.comboBoxCondition.Text);
            if (!(control.comboBoxCondition.Text == StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") || control.comboBoxCondition.Text == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween")))
            {
                value2 = string.Empty;
            }

            StiFilterDataType dataType = StiFilterHelper.ConvertStringToDataType(control.comboBoxDataType.Text);
            // Dates are read while the English culture is active, matching the culture used when
            // AddLevelFilterCondition wrote them. The previous culture is restored in finally even
            // if reading throws.
            if (dataType == StiFilterDataType.DateTime)
            {
                var postCulture = System.Windows.Forms.Application.CurrentCulture;

                try
                {
                    System.Windows.Forms.Application.CurrentCulture = Stimulsoft.Base.StiCultureInfo.GetEN(false);
                    value1 = control.textBoxValue1.Text;
                    value2 = control.textBoxValue2.Text;
                }
                finally
                {
                    System.Windows.Forms.Application.CurrentCulture = postCulture;
                }
            }
            else
            {
                value1 = control.tbValue1.Text;
                if (control.comboBoxBoolean.Visibility == Visibility.Visible)
                    value1 = control.comboBoxBoolean.Text;
                value2 = control.tbValue2.Text;
            }

            return new StiFilter(item, column, condition, value1, value2, dataType, expression);
        }
        #endregion

        #region Methods.BuildConditions
        /// <summary>
        /// Rebuilds every tree node from Conditions in order and selects the first node when there
        /// is one. Because CreateContent numbers each node from the current item count, nodes come
        /// out as 1. to n. The type checks pick the label, and anything that is not a data bar,
        /// color scale or icon set is labeled as a highlight condition.
        /// </summary>
        private void BuildConditions()
        {
            // Clearing first means the tree's order is rebuilt from Conditions alone.
            this.treeViewConditions.Items.Clear();
            foreach (StiBaseCondition item in Conditions)
            {
                var node = new StiTreeViewItemWithDelete
                {
                    Tag = item
                };
                node.DeleteClick += this.Node_DeleteClick;

                if (item is StiDataBarCondition)
                    node.Header = CreateContent(StiLocalization.Get("PropertyMain", "DataBarCondition"));
                else if (item is StiColorScaleCondition)
                    node.Header = CreateContent(StiLocalization.Get("PropertyMain", "ColorScaleCondition"));
                else if (item is StiIconSetCondition)
                    node.Header = CreateContent(StiLocalization.Get("PropertyMain", "IconSetCondition"));
                else
                    node.Header = CreateContent(StiLocalization.Get("PropertyMain", "HighlightCondition"));

                this.treeViewConditions.Items.Add(node);
            }
            // Selecting the first node brings up its editor panel. With an empty list no panel is
            // shown.
            if (this.treeViewConditions.Items.Count > 0)
                ((treeViewConditions.Items[0]) as StiTreeViewItem).IsSelected = true;
        }
        #endregion

        #region Methods.BuildCondition
        /// <summary>
        /// Builds the editor panel for one condition by type and sets the panel's Tag to the
        /// condition object. The selection handler and ButtonOK_Click use that Tag to know which
        /// condition the panel holds. StiMultiCondition is checked before the final branch, which
        /// handles a plain StiCondition.
        /// </summary>
        public void BuildCondition(StiBaseCondition baseCondition)
        {
            if (baseCondition is StiDataBarCondition)
            {
                var condition = baseCondition as StiDataBarCondition;
                string column = condition.Column;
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
	            var shape = condition.Shape;
                var zoneControl = AddLevelDataBarControl(column, brushType, positiveColor, negativeColor, showBorder, positiveBorderColor,
                    negativeBorderColor, direction, minimum, minimumValue, maximum, maximumValue, tag, condition.Padding, condition.CornerRadius, condition.TextPlacement, 
                    shape);
                // Overwrites the Tag from the condition's own Tag with the condition object
                // itself.
                zoneControl.Tag = baseCondition;
            }
            else if (baseCondition is StiColorScaleCondition)
            {
                var condition = baseCondition as StiColorScaleCondition;
                string column = condition.Column;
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
                var zoneControl = AddLevelColorScaleControl(column, scaleType, minimumColor, midColor, maximumColor, minimum, minimumValue, mid, midValue, maximum, maximumValue, tag);
                zoneControl.Tag = baseCondition;
            }
            else if (baseCondition is StiIconSetCondition)
            {
                var condition = baseCondition as StiIconSetCondition;
                var zoneControl = AddLevelIconSet(condition.Column, condition.IconSet, condition.ContentAlignment, condition.IconSetItem1, condition.IconSetItem2,
                    condition.IconSetItem3, condition.IconSetItem4, condition.IconSetItem5, condition.Tag, false);
                zoneControl.Tag = baseCondition;
            }
            else if (baseCondition is StiMultiCondition)
            {
                var condition = baseCondition as StiMultiCondition;
                var textColor = condition.TextColor;
                var backColor = condition.BackColor;
                var font = condition.Font;
                var enabled = condition.Enabled;
                var zoneControl = AddLevelHightlightControl(textColor, backColor, font, enabled, condition.FilterMode, condition.CanAssignExpression,
                    condition.AssignExpression, condition.Style, condition.BorderSides, condition.Permissions, condition.BreakIfTrue);

                zoneControl.Tag = baseCondition;

                // Each filter of a multi-condition becomes one row in the same panel, kept in the
                // order of condition.Filters.
                foreach (StiFilter filter in condition.Filters)
                {
                    // Strips at most one leading and one trailing brace, so "{Total > 10}" becomes
                    // "Total > 10". GetFilterCondition adds the braces back when the row is saved.
                    var expression = filter.Expression.Trim();
                    if (expression.StartsWith("{", StringComparison.InvariantCulture))
                        expression = expression.Substring(1);
                    if (expression.EndsWith("}", StringComparison.InvariantCulture))
                        expression = expression.Substring(0, expression.Length - 1);

                    expression = StiExpressionPacker.PackExpression(expression, report.Designer.DesignerControl, false);

                    // Filter items other than Value and Expression leave this string empty, and
                    // then no combo entry matches it.
                    var item = string.Empty;
                    switch (filter.Item)
                    {
                        case StiFilterItem.Value:
                            item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                            break;
                        case StiFilterItem.Expression:
                            item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                            break;
                    }

                    var condition2 = StiFilterHelper.ConvertConditionToString(filter.Condition);
                    var dataType = StiFilterHelper.ConvertDataTypeToString(filter.DataType);
                    expression = StiExpressionPacker.PackExpression(expression, report.Designer.DesignerControl, false);
                    var filterBlock = AddLevelFilterCondition(item, condition2, filter.Column, filter.Value1, filter.Value2, dataType, expression);

                    // Each row points back to its panel, which is needed for row deletion.
                    filterBlock.Tag = zoneControl;
                    filterBlock.conditionZoneControl = zoneControl;
                    zoneControl.panelConditions.Items.Add(filterBlock.itemView);
                }
                // Panel state is refreshed once, after all rows have been added.
                zoneControl.UpdateStates();
            }
            else
            {
                // Anything that reaches this branch must be a StiCondition. For any other type the
                // 'as' cast gives null and the next line throws NullReferenceException.
                var condition = baseCondition as StiCondition;
                var textColor = condition.TextColor;
                var backColor = condition.BackColor;
                var font = condition.Font;
                var enabled = condition.Enabled;

                string item = null;
                var column = condition.Column;
                // The Expression value is cast to string, so it must hold a string.
                var expression = (string)condition.Expression;
                var value1 = condition.Value1;
                var value2 = condition.Value2;

                // The same single-brace stripping as in the multi-condition branch: "{Price}"
                // becomes "Price".
                expression = expression.Trim();
                if (expression.StartsWith("{", StringComparison.InvariantCulture))
                    expression = expression.Substring(1);

                if (expression.EndsWith("}", StringComparison.InvariantCulture))
                    expression = expression.Substring(0, expression.Length - 1);

                expression = StiExpressionPacker.PackExpression(expression, report.Designer.DesignerControl, false);

                switch (condition.Item)
                {
                    case StiFilterItem.Value:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;
                    case StiFilterItem.Expression:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                        break;
                }
                var condition2 = StiFilterHelper.ConvertConditionToString(condition.Condition);
                var dataType = StiFilterHelper.ConvertDataTypeToString(condition.DataType);

                // The assign expression is packed through the designer like the filter expression
                // before it reaches the panel.
                var zoneControl = AddLevelHightlight(item, condition2, column, value1, value2, dataType, expression, textColor, backColor,
                    font, enabled, condition.CanAssignExpression, StiExpressionPacker.PackExpression(condition.AssignExpression, report.Designer.DesignerControl, false),
                    condition.Tag, condition.Style, condition.BorderSides, condition.Permissions, condition.BreakIfTrue);

                zoneControl.Tag = baseCondition;
            }
        }
        #endregion

        #region Methods.ApplyNewItem
        /// <summary>
        /// Shared ending of every add handler: unchecks the add-condition button and refreshes the
        /// move buttons for the new selection.
        /// </summary>
        private void ApplyNewItem()
        {
            this.buttonAddCondition.IsChecked = false;

            RefreshButtonStates();
        }
        #endregion

        #region Handlers
        #region Window_Loaded
        /// <summary>
        /// Unsubscribes itself so the tree is built only once, on the first Loaded event.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.Window_Loaded;

            BuildConditions();
            RefreshButtonStates();
        }
        #endregion
        #region Window_KeyDown
        /// <summary>
        /// Escape closes the dialog without saving the open panel into Conditions, the same as
        /// Cancel.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
        #region TreeViewConditions_SelectedItemChanged
        /// <summary>
        /// Switching conditions is done in two steps: save the panel currently shown back into
        /// Conditions, then build a panel for the new selection. Skipped entirely while Lock is
        /// raised during a move.
        /// </summary>
        private void TreeViewConditions_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (Lock) return;

            if (this.presenterConditions.Content != null)
            {
                var zoneControl = (IStiConditionZoneControl)this.presenterConditions.Content;
                var condition = (StiBaseCondition)((UserControl)this.presenterConditions.Content).Tag;

                // The shown condition is found by reference in Conditions. For example, if it is
                // the second of three, index stops at 1 and the saved result replaces
                // Conditions[1]. If it is not found, index ends at Conditions.Count and the bound
                // check below skips the save when that is not below the tree's item count.
                int index = 0;
                foreach (StiBaseCondition item in Conditions)
                {
                    if (item == condition) break;
                    index++;
                }

                if (index != -1 && index < this.treeViewConditions.Items.Count)
                {
                    // Save returns a condition object that replaces the old entry at the same
                    // position, so the original clone is no longer referenced there.
                    var newCondition = zoneControl.Save();
                    Conditions[index] = newCondition;
                }
                // The presenter is cleared so no stale panel remains if nothing is selected
                // afterwards.
                this.presenterConditions.Content = null;
            }

            if (this.treeViewConditions.SelectedItem != null)
            {
                // The tree index is used directly as the Conditions index, which depends on the
                // two lists staying in parallel.
                int index = this.treeViewConditions.Items.IndexOf(this.treeViewConditions.SelectedItem);
                var condition = Conditions[index];

                BuildCondition(condition);
            }
            RefreshButtonStates();
        }
        #endregion
        #region TreeView_MouseDoubleClick
        /// <summary>
        /// Handles a double-click in a data tree whose Tag holds the active panel. A data-column
        /// node passes its column path; any other node passes the NoColumn placeholder. The result
        /// goes to the panel's SetTextColumn.
        /// </summary>
        internal void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var treeView = sender as TreeView;
            var treeViewItem = treeView.SelectedItem as StiTreeViewItem;
            if (treeViewItem != null)
            {
                string column = StiCloudDataBuilderEx.NoColumn;
                if (treeViewItem.Tag is Stimulsoft.Report.Dictionary.StiDataColumn)
                {
                    column = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(treeViewItem);
                }

                var zoneControl = (IStiConditionZoneControl)treeView.Tag;
                zoneControl.SetTextColumn(column);
            }
        }
        #endregion

        #region ButtonAddLevel_Click
        /// <summary>
        /// Adds a blank filter row (Value item, EqualTo, String data type, empty column and values)
        /// to the panel that owns the clicked button. That button's Tag must hold the
        /// StiConditionZoneControl.
        /// </summary>
        private void ButtonAddLevel_Click(object sender, RoutedEventArgs e)
        {
            var precond = AddLevelFilterCondition(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), string.Empty, string.Empty, string.Empty,
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);

            var zoneControl = ((Button)sender).Tag as StiConditionZoneControl;
            zoneControl.panelConditions.Items.Add(precond.itemView);
            // Both links to the panel are set before UpdateStates, so deleting this row later can
            // reach the panel.
            precond.Tag = zoneControl;
            precond.conditionZoneControl = zoneControl;
            zoneControl.UpdateStates();
        }
        #endregion
        #region ButtonOK_Click
        /// <summary>
        /// Commits the dialog. The undo save and the modified flag come first. The open panel, if
        /// any, is then saved into Conditions at the selected node's index, the designer is
        /// refreshed, and DialogResult is set to true.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Conditions"), true);
            this.designerControl.Report.IsModified = true;

            // Only the panel currently on screen needs saving here; earlier panels were saved by
            // the selection handler when the user moved away from them.
            if (this.presenterConditions.Content != null)
            {
                var zoneControl = (IStiConditionZoneControl)this.presenterConditions.Content;
                var condition = (StiBaseCondition)((UserControl)this.presenterConditions.Content).Tag;
                var newCondition = zoneControl.Save();
                var node = (StiTreeViewItem)this.treeViewConditions.SelectedItem;
                int index = this.treeViewConditions.Items.IndexOf(node);

                Conditions[index] = newCondition;
            }

            this.designerControl.Refresh();
            // Setting DialogResult also closes a window that was shown with ShowDialog.
            DialogResult = true;
        }
        #endregion
        #region ButtonCancel_Click
        /// <summary>
        /// Closes without touching Conditions or the designer.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion
        #region ButtonMoveUp_Click
        /// <summary>
        /// Moves the selected condition up one place in both the tree and Conditions. For example,
        /// index 2 is removed from both and reinserted at 1, then reselected. Lock keeps the
        /// selection handler from saving or rebuilding during the remove and reinsert. The shown
        /// panel stays valid because the handler later finds its condition by reference.
        /// </summary>
        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            if (this.treeViewConditions.SelectedItem == null)
                return;

            this.Lock = true;

            int index = this.treeViewConditions.Items.IndexOf(this.treeViewConditions.SelectedItem);
            // The first node cannot move up; the buttons and numbers are still refreshed
            // afterwards.
            if (index > 0)
            {
                object item = this.treeViewConditions.Items[index];
                var condition = Conditions[index];
                this.treeViewConditions.Items.RemoveAt(index);
                Conditions.RemoveAt(index);
                index--;
                this.treeViewConditions.Items.Insert(index, item);
                Conditions.Insert(index, condition);
                ((treeViewConditions.Items[index]) as StiTreeViewItem).IsSelected = true;
            }

            // Lock is lowered before the refresh and renumbering, so later selection changes
            // behave normally.
            this.Lock = false;
            RefreshButtonStates();
            UpdateNumbers();
        }
        #endregion
        #region ButtonMoveDown_Click
        /// <summary>
        /// Moves the selected condition down one place in both lists. For example, index 0 of three
        /// is removed and reinserted at 1. The same Lock guard as the move-up handler applies.
        /// RefreshButtonStates disables this button on the last node.
        /// </summary>
        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            if (this.treeViewConditions.SelectedItem == null)
                return;

            this.Lock = true;

            int index = this.treeViewConditions.Items.IndexOf(this.treeViewConditions.SelectedItem);
            if (index >= 0)
            {
                object item = this.treeViewConditions.Items[index];
                var condition = Conditions[index];
                this.treeViewConditions.Items.RemoveAt(index);
                Conditions.RemoveAt(index);
                index++;
                this.treeViewConditions.Items.Insert(index, item);
                Conditions.Insert(index, condition);
                ((treeViewConditions.Items[index]) as StiTreeViewItem).IsSelected = true;
            }

            this.Lock = false;
            RefreshButtonStates();
            UpdateNumbers();
        }
        #endregion

        #region ButtonHightlight_Click
        /// <summary>
        /// Adds a highlight condition. The add-condition button is then unchecked and the move
        /// buttons are refreshed.
        /// </summary>
        private void ButtonHightlight_Click(object sender, RoutedEventArgs e)
        {
            AddLevelHightlightItem();
            ApplyNewItem();
        }
        #endregion
        #region ButtonDataBar_Click
        /// <summary>
        /// Adds a data bar condition; this menu item is disabled unless AllowExpression is true.
        /// </summary>
        private void ButtonDataBar_Click(object sender, RoutedEventArgs e)
        {
            AddLevelDataBarItem();
            ApplyNewItem();
        }
        #endregion
        #region ButtonColorScale_Click
        /// <summary>
        /// Adds a color scale condition; this menu item is disabled unless AllowExpression is true.
        /// </summary>
        private void ButtonColorScale_Click(object sender, RoutedEventArgs e)
        {
            AddLevelColorScaleItem();
            ApplyNewItem();
        }
        #endregion
        #region ButtonIconSet_Click
        /// <summary>
        /// Adds an icon set condition; this menu item is disabled unless AllowExpression is true.
        /// </summary>
        private void ButtonIconSet_Click(object sender, RoutedEventArgs e)
        {
            AddLevelIconSetItem();
            ApplyNewItem();
        }
        #endregion

        #region Node_DeleteClick
        /// <summary>
        /// Deletes a condition and its node, then selects the neighbor above it, or the new first
        /// node when the deleted one was first. For example, deleting index 2 of four selects index
        /// 1, and deleting index 0 selects the new index 0. The nodes are then renumbered.
        /// </summary>
        private void Node_DeleteClick(object sender, EventArgs e)
        {
            var node = (StiTreeViewItem)sender;
            var condition = (StiBaseCondition)node.Tag;
            // The index is taken before anything is removed, while the node is still in the tree.
            int index = this.treeViewConditions.Items.IndexOf(node);
            // The presenter is cleared first so the selection handler, which may run as the node
            // is removed, does not save the deleted condition's panel into a shifted position.
            this.presenterConditions.Content = null;
            // Conditions loses the entry before the tree does, keeping the two lists aligned when
            // selection changes.
            Conditions.RemoveAt(index);
            this.treeViewConditions.Items.Remove(node);
            if (this.treeViewConditions.Items.Count > 0)
            {
                if (index > 0)
                    index--;
                else
                    index = 0;

                ((treeViewConditions.Items[index]) as StiTreeViewItem).IsSelected = true;
            }
            else
            {
                // With no nodes left there is no selection change to refresh the buttons, so they
                // are refreshed directly.
                RefreshButtonStates();
            }

            UpdateNumbers();
        }
        #endregion
        #endregion
    }
}
