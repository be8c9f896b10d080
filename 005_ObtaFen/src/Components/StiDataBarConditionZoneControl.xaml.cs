/*
 * A WPF editor panel that builds a data-bar condition for a text component from its combo boxes,
 * color boxes, numeric boxes and radio buttons. The constructor sets up labels, then clears the
 * lock and renders a preview, and most change handlers re-render it once unlocked. UpdateSample
 * briefly gives the component a data-bar indicator built from the controls, paints it with GDI
 * into a bitmap, puts the old indicator back and shows the image. Save reads the same controls and
 * turns them into a StiDataBarCondition. The column drop-down fills its tree from the owning
 * conditions window on first open, and SetTextColumn writes the chosen name back.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Components
{
    [DesignTimeVisible(false)]
    public partial class StiDataBarConditionZoneControl : UserControl, IStiConditionZoneControl
    {
        #region Fields
        /// <summary>
        /// Owning editor window; it supplies the report, the data builder and the double-click
        /// handler used by the column tree.
        /// </summary>
        internal StiConditionsEditorWindow conditionsWindow;
        /// <summary>
        /// Starts true so that change handlers firing during InitializeComponent do not call
        /// UpdateSample before component is assigned; it is cleared only at the end of the
        /// constructor.
        /// </summary>
        private bool locked = true;
        /// <summary>
        /// Text component whose Indicator is swapped out during each preview paint and then
        /// restored.
        /// </summary>
        private StiText component;
        internal bool blockUpdateSample;
        #endregion

        #region IStiConditionZoneControl
        /// <summary>
        /// The header text is the only place the chosen column is kept; Save reads it back from
        /// there.
        /// </summary>
        public void SetTextColumn(string text)
        {
            this.dropDownButtonColumnRun.Header = text;
            this.dropDownButtonColumnRun.IsChecked = false;
        }
        #endregion

        #region Methods
        public StiDataBarConditionZoneControl(StiText component, StiConditionsEditorWindow conditionsWindow)
        {
            this.InitializeComponent();

            // In design mode the constructor stops here, so component stays null and locked stays
            // true, and no handler renders a preview.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Clears the column header, so Save yields an empty running-total name until a column
            // is chosen.
            this.dropDownButtonColumnRun.Header = string.Empty;
            this.component = component;
            this.conditionsWindow = conditionsWindow;

            this.Localize();
            // Unlocking must come after component is assigned, because UpdateSample dereferences
            // it.
            this.locked = false;
            this.UpdateSample();
        }

        /// <summary>
        /// Maps each control's state to condition arguments; the mappings must keep the same index
        /// order as the XAML items and as UpdateSample.
        /// </summary>
        public StiBaseCondition Save()
        {
            // Index 0 is solid and any other index, including -1 with nothing selected, is
            // gradient.
            var brushType = this.comboBoxBrush.SelectedIndex == 0 ? StiBrushType.Solid : StiBrushType.Gradient;
            var positiveColor = this.colorBoxPositiveColor.SelectedColor.ToGdiColor();
            var negativeColor = this.colorBoxNegativeColor.SelectedColor.ToGdiColor();
            var showBorder = this.comboBoxBorders.SelectedIndex != 0;
            var positiveBorderColor = this.colorBoxPositiveBorderColor.SelectedColor.ToGdiColor();
            var negativeBorderColor = this.colorBoxNegativeBorderColor.SelectedColor.ToGdiColor();

            // Index 0, or any index outside 1 to 3, stays Auto; for example index 2 gives Percent.
            var minType = StiMinimumType.Auto;
            if (this.comboBoxMinimum.SelectedIndex == 1) minType = StiMinimumType.Value;
            if (this.comboBoxMinimum.SelectedIndex == 2) minType = StiMinimumType.Percent;
            if (this.comboBoxMinimum.SelectedIndex == 3) minType = StiMinimumType.Minimum;

            // The return value is ignored, so text that does not parse (empty or "abc") leaves
            // minValue at 0; parsing uses the current culture.
            float.TryParse(this.textBoxMinimum.Text, out float minValue);

            var maxType = StiMaximumType.Auto;
            if (this.comboBoxMaximum.SelectedIndex == 1) maxType = StiMaximumType.Value;
            if (this.comboBoxMaximum.SelectedIndex == 2) maxType = StiMaximumType.Percent;
            if (this.comboBoxMaximum.SelectedIndex == 3) maxType = StiMaximumType.Maximum;

            float.TryParse(this.textBoxMaximum.Text, out float maxValue);

            var direction = StiDataBarDirection.Default;
            if (this.comboBoxDirection.SelectedIndex == 1) direction = StiDataBarDirection.LeftToRight;
            if (this.comboBoxDirection.SelectedIndex == 2) direction = StiDataBarDirection.RighToLeft;

            var shape = StiDataBarShape.Rectangle;
            if (this.comboBoxShape.SelectedIndex == 1) shape = StiDataBarShape.Rounded;
            if (this.comboBoxShape.SelectedIndex == 2) shape = StiDataBarShape.Capsule;

            // StiCloudDataBuilderEx.NoColumn is stored as an empty name, so "no column" and
            // "nothing chosen" save the same way.
            string runningTotalName = this.dropDownButtonColumnRun.Header.ToString();
            if (runningTotalName == StiCloudDataBuilderEx.NoColumn) runningTotalName = string.Empty;

            // Overlay is used only when the radio button is explicitly checked; false or null
            // gives Inside.
            var condition = new StiDataBarCondition(runningTotalName, brushType, positiveColor, negativeColor, showBorder, positiveBorderColor, negativeBorderColor,
                direction, minType, minValue, maxType, maxValue, this.numBoxPadding.Value, this.numBoxCornerRadius.Value, this.radioButtonOverlay.IsChecked.GetValueOrDefault() ? StiDataBarTextPlacement.Overlay : StiDataBarTextPlacement.Inside,
                shape);
            // Copies this control's Tag onto the new condition.
            condition.Tag = this.Tag;

            return condition;
        }

        private void Localize()
        {
            // Removes colons from the localized labels, so "Column:" becomes "Column".
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelPositive.Text = StiLocalization.Get("PropertyMain", "Positive").Replace(":", "");
            this.labelNegative.Text = StiLocalization.Get("PropertyMain", "Negative").Replace(":", "");
            this.labelBrush.Text = StiLocalization.Get("PropertyMain", "BrushType").Replace(":", "");
            this.labelBorders.Text = StiLocalization.Get("PropertyMain", "Borders").Replace(":", "");
            this.labelSample.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelDirection.Text = StiLocalization.Get("PropertyMain", "Direction").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type").Replace(":", "");
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value").Replace(":", "");
            this.labelMinimum.Text = StiLocalization.Get("PropertyMain", "Minimum").Replace(":", "");
            this.labelMaximum.Text = StiLocalization.Get("PropertyMain", "Maximum").Replace(":", "");
            this.labelCornerRadius.Text = Loc.GetMain("CornerRadius");
            this.labelPadding.Text = Loc.GetMain("Padding");
            this.labelTextPlacement.Text = Loc.GetMain("TextPlacement");
            this.buttonMoreOptions.Header = Loc.Get("Buttons", "MoreOptions");
            this.radioButtonOverlay.Content = Loc.GetEnum("StiPlacementOverlay");
            this.radioButtonInside.Content = Loc.GetEnum("StiPlacementInside");
        }

        /// <summary>
        /// Renders a preview of the current styling into panelSample.
        /// </summary>
        internal void UpdateSample()
        {
            // The preview is 140 by 22 units before StiScale scaling.
            Rectangle rect = new Rectangle(0, 0, StiScale.XXI(140), StiScale.YYI(22));
            using (Bitmap image = new Bitmap(rect.Width, rect.Height))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.FillRectangle(Brushes.White, rect);

                    // The cast yields null when the current indicator is not a data bar, and that
                    // null is what the finally block puts back.
                    StiDataBarIndicator backupIndicator = this.component.Indicator as StiDataBarIndicator;

                    // The finally block restores the component's indicator even when painting
                    // throws, so the preview never leaves a changed indicator on the real
                    // component.
                    try
                    {
                        var brushType = this.comboBoxBrush.SelectedIndex == 0 ? StiBrushType.Solid : StiBrushType.Gradient;
                        var showBorder = this.comboBoxBorders.SelectedIndex != 0;

                        var direction = StiDataBarDirection.Default;
                        if (this.comboBoxDirection.SelectedIndex == 1) direction = StiDataBarDirection.LeftToRight;
                        if (this.comboBoxDirection.SelectedIndex == 2) direction = StiDataBarDirection.RighToLeft;

                        var shape = StiDataBarShape.Rectangle;
                        if (this.comboBoxShape.SelectedIndex == 1) shape = StiDataBarShape.Rounded;
                        if (this.comboBoxShape.SelectedIndex == 2) shape = StiDataBarShape.Capsule;

                        // Minimum 0, Value 75 and Maximum 100 are fixed, so the bar always fills
                        // three quarters; the minimum and maximum settings and the text placement
                        // do not affect the preview.
                        this.component.Indicator = new StiDataBarIndicator()
                        {
                            PositiveColor = this.colorBoxPositiveColor.SelectedColor.ToGdiColor(),
                            NegativeColor = this.colorBoxNegativeColor.SelectedColor.ToGdiColor(),
                            BrushType = brushType,
                            ShowBorder = showBorder,
                            PositiveBorderColor = this.colorBoxPositiveBorderColor.SelectedColor.ToGdiColor(),
                            NegativeBorderColor = this.colorBoxNegativeBorderColor.SelectedColor.ToGdiColor(),
                            Direction = direction,
                            Minimum = 0,
                            Value = 75,
                            Maximum = 100,
                            Padding = this.numBoxPadding.Value,
                            CornerRadius = this.numBoxCornerRadius.Value,
                            Shape = shape
                        };

                        // The painter reads the temporary indicator from the component, so it must
                        // run before the finally block.
                        StiIndicatorTypePainter painter = new StiDataBarGdiIndicatorTypePainter();
                        painter.Paint(g, this.component, new RectangleD(0, 0, rect.Width, rect.Height));
                    }
                    finally
                    {
                        this.component.Indicator = backupIndicator;
                    }
                    // The bitmap is converted to an image source before the using blocks dispose
                    // it.
                    this.panelSample.Source = StiWpfControlsImageHelper.GetImageSource(image);
                }
            }
        }
        #endregion

        #region Handlers
        private void ComboBoxBorders_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.locked) return;

            // Border colors can be edited only when index 1 is selected in the borders combo.
            this.colorBoxPositiveBorderColor.IsEnabled = this.comboBoxBorders.SelectedIndex == 1;
            this.colorBoxNegativeBorderColor.IsEnabled = this.comboBoxBorders.SelectedIndex == 1;
            this.UpdateSample();
        }

        private void ComboBoxMinimum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only Value (1) and Percent (2) take a typed number; there is no lock check and no
            // preview refresh, since the preview range is fixed.
            this.textBoxMinimum.IsEnabled = this.comboBoxMinimum.SelectedIndex == 1 || this.comboBoxMinimum.SelectedIndex == 2;
        }

        private void ComboBoxMaximum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.textBoxMaximum.IsEnabled = this.comboBoxMaximum.SelectedIndex == 1 || this.comboBoxMaximum.SelectedIndex == 2;
        }

        private void ComboBoxBrush_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.locked)
                this.UpdateSample();
        }

        private void ColorBoxPositiveColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
                this.UpdateSample();
        }

        private void DropDownButtonColumnRun_Opened(object sender, RoutedEventArgs e)
        {
            // Marks the event handled and unsubscribes at once, so the tree is built only on the
            // first open.
            e.Handled = true;
            this.dropDownButtonColumnRun.Opened -= this.DropDownButtonColumnRun_Opened;

            // Tag holds this control, where the window's shared double-click handler can reach it.
            var treeView = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView
            {
                Width = 250,
                Height = 300,
                Tag = this
            };

            // The window's data builder fills the tree from the report, and the current header
            // text is passed along.
            this.conditionsWindow.dataBuilder.BuildTreeView(this.conditionsWindow.report, treeView, this.dropDownButtonColumnRun.Header.ToString());
            treeView.MouseDoubleClick += this.conditionsWindow.TreeView_MouseDoubleClick;
            // Sets up right-button selection handling on the new tree through StiTreeViewHelper.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);

            this.dropDownButtonColumnRun.DropDownContent = treeView;
        }

        /// <summary>
        /// Corner radius and padding both go straight into the preview indicator, so each change
        /// redraws it.
        /// </summary>
        private void NumBoxCornerRadius_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
                this.UpdateSample();
        }

        private void NumBoxPadding_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
                this.UpdateSample();
        }
        #endregion
    }
}
