/*
 * A WPF panel that edits one color-scale condition, with a column, a two- or three-color scale,
 * and a minimum, mid and maximum each given as a type, a number and a color. Control changes
 * redraw a gradient preview through UpdateSample, and Save reads the controls back into a new
 * StiColorScaleCondition. The locked flag keeps selection handlers from redrawing while the
 * constructor is still building the control, so the constructor draws the first preview itself.
 * The column list is a tree built on first opening of the drop-down from the owning conditions
 * window's data builder and report.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Wpf;
using Extensions = Stimulsoft.Controls.Wpf.Extensions;
using Stimulsoft.Base.Drawing;
using Image = System.Windows.Controls.Image;
using Stimulsoft.Base.Design;

namespace ObtaFen.Components
{
    /// <summary>
    /// Interaction logic for StiColorScaleConditionZoneControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColorScaleConditionZoneControl : UserControl, IStiConditionZoneControl
    {
        #region Fields
        /// <summary>
        /// True from the start of the constructor until localization is done, and left true in
        /// design mode, so the handlers below skip UpdateSample during that time.
        /// </summary>
        private bool locked;
        internal bool blockUpdateSample;
        /// <summary>
        /// Owning editor window, which supplies the data builder, the report and the double-click
        /// handler for the column tree.
        /// </summary>
        internal StiConditionsEditorWindow conditionsWindow;
        #endregion

        #region Methods
        /// <summary>
        /// Save reads the column back from this header, so the text set here becomes the saved
        /// column.
        /// </summary>
        public void SetTextColumn(string text)
        {
            dropDownButtonColumnRun.Header = text;
            dropDownButtonColumnRun.IsChecked = false;
        }

        /// <summary>
        /// Builds a new condition from the current control state on every call. Mid type, value and
        /// color are saved even for a two-color scale.
        /// </summary>
        public StiBaseCondition Save()
        {
            // Index 0 gives a two-color scale, and any other index, including -1 for no selection,
            // gives three colors.
            StiColorScaleType scaleType = (comboBoxScaleType.SelectedIndex == 0) ? StiColorScaleType.Color2 : StiColorScaleType.Color3;

            Color color1 = Extensions.ToGdiColor(colorBoxMinimum.SelectedColor);
            Color color2 = Extensions.ToGdiColor(colorBoxMid.SelectedColor);
            Color color3 = Extensions.ToGdiColor(colorBoxMaximum.SelectedColor);

            var minType = StiMinimumType.Auto;
            // Index 1 means Value and 2 means Percent, and any other index stays Auto. The mid and
            // maximum boxes below use the same mapping.
            if (comboBoxMinimum.SelectedIndex == 1) minType = StiMinimumType.Value;
            else if (comboBoxMinimum.SelectedIndex == 2) minType = StiMinimumType.Percent;
            float minValue;
            // A text that fails to parse leaves the value at 0, since TryParse sets its out
            // argument to zero on failure.
            float.TryParse(textBoxMinimum.Text, out minValue);

            var midType = StiMidType.Auto;
            if (comboBoxMid.SelectedIndex == 1) midType = StiMidType.Value;
            else if (comboBoxMid.SelectedIndex == 2) midType = StiMidType.Percent;
            float midValue;
            float.TryParse(textBoxMid.Text, out midValue);

            var maxType = StiMaximumType.Auto;
            if (comboBoxMaximum.SelectedIndex == 1) maxType = StiMaximumType.Value;
            else if (comboBoxMaximum.SelectedIndex == 2) maxType = StiMaximumType.Percent;
            float maxValue;
            float.TryParse(textBoxMaximum.Text, out maxValue);

            string columnValue = dropDownButtonColumnRun.Header.ToString();
            // The no-column placeholder is stored as an empty column name.
            if (columnValue == StiCloudDataBuilderEx.NoColumn) columnValue = string.Empty;

            var condition = new StiColorScaleCondition(columnValue, scaleType,
                color1, color2, color3,
                minType, minValue, midType, midValue, maxType, maxValue);

            // Carries the control's Tag over to the condition.
            condition.Tag = this.Tag;
            return condition;
        }
        #endregion

        #region Constructor
        public StiColorScaleConditionZoneControl(StiConditionsEditorWindow conditionsWindow)
        {
            // Set before InitializeComponent, because loading the XAML can raise the
            // SelectionChanged handlers before every named element exists.
            this.locked = true;
            InitializeComponent();
            // In the designer, construction stops here and locked stays true.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.conditionsWindow = conditionsWindow;
            this.dropDownButtonColumnRun.Header = string.Empty;

            Localize();

            this.locked = false;

            // Handlers were locked until now, so the first preview is drawn explicitly.
            UpdateSample();
        }
        #endregion            

        #region Methods
        private void Localize()
        {
            // Every label uses its localized text with any colon removed.
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelSample.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type").Replace(":", "");
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value").Replace(":", "");
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
            this.labelScaleType.Text = StiLocalization.Get("PropertyMain", "ColorScaleType").Replace(":", "");
            this.labelMinimum.Text = StiLocalization.Get("PropertyMain", "Minimum").Replace(":", "");
            this.labelMid.Text = StiLocalization.Get("PropertyMain", "Mid").Replace(":", "");
            this.labelMaximum.Text = StiLocalization.Get("PropertyMain", "Maximum").Replace(":", "");
        }

        internal void UpdateSample()
        {
            // The bitmap is 4 pixels narrower than panelImage, for example 462 gives 458 by 20.
            // panelImage.Width must be above 4, because Bitmap rejects a zero or negative width.
            var rectSample = new Rectangle(0, 0, (int)panelImage.Width - 4, 20);
            using (Bitmap bmpSample = new Bitmap(rectSample.Width, rectSample.Height))
            {
                using (Graphics g = Graphics.FromImage(bmpSample))
                {
                    g.FillRectangle(Brushes.White, rectSample);
                    var rect = rectSample;
                    // Shrinks the gradient by one pixel on each side, for example to 456 by 18 at
                    // (1,1), leaving a white frame.
                    rect.Inflate(-1, -1);
                    if (comboBoxScaleType.SelectedIndex == 0)
                    {
                        // An angle of 0 runs the gradient horizontally from the minimum color to
                        // the maximum color.
                        using (var brush = new LinearGradientBrush(rect,
                            Extensions.ToGdiColor(colorBoxMinimum.SelectedColor),
                            Extensions.ToGdiColor(colorBoxMaximum.SelectedColor), 0f))
                        {
                            g.FillRectangle(brush, rect);
                        }
                    }
                    else
                    {
                        var colors = new Color[]
                        {
                            Extensions.ToGdiColor(colorBoxMinimum.SelectedColor),
                            Extensions.ToGdiColor(colorBoxMid.SelectedColor),
                            Extensions.ToGdiColor(colorBoxMaximum.SelectedColor)
                        };
                        // Puts the mid color exactly halfway between minimum and maximum.
                        var colorPositions = new float[] { 0f, 0.5f, 1f };
                        var blend = new ColorBlend
                        {
                            Colors = colors,
                            Positions = colorPositions
                        };
                        using (var brush = new LinearGradientBrush(rect,
                            Extensions.ToGdiColor(colorBoxMinimum.SelectedColor),
                            Extensions.ToGdiColor(colorBoxMaximum.SelectedColor), 0f))
                        {
                            // InterpolationColors replaces the two end colors passed to the
                            // constructor with the three-stop blend.
                            brush.InterpolationColors = blend;
                            g.FillRectangle(brush, rect);
                        }
                    }
                }
                // The image source is taken from the bitmap before the using block disposes it.
                panelSample.Source = StiWpfControlsImageHelper.GetImageSource(bmpSample);
            }
        }
        #endregion

        #region Handlers
        private void ComboBoxScaleType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Visibility vis;
            // Index 1, the three-color scale, shows the mid controls and any other index collapses
            // them. Both branches set the preview width to 462, which UpdateSample reads.
            if (comboBoxScaleType.SelectedIndex == 1)
            {
                vis = Visibility.Visible;
                this.panelImage.Width = 462;
            }
            else
            {
                vis = Visibility.Collapsed;
                this.panelImage.Width = 462;
            }

            this.labelMid.Visibility = vis;
            this.comboBoxMid.Visibility = vis;
            this.textBoxMid.Visibility = vis;
            this.colorBoxMid.Visibility = vis;

            if (!locked) UpdateSample();
        }

        private void ComboBoxMinimum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The value box is enabled only when the type is not index 0, which Save maps to Auto.
            this.textBoxMinimum.IsEnabled = this.comboBoxMinimum.SelectedIndex != 0;
        }

        private void ComboBoxMid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.textBoxMid.IsEnabled = this.comboBoxMid.SelectedIndex != 0;
        }

        private void ComboBoxMaximum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.textBoxMaximum.IsEnabled = this.comboBoxMaximum.SelectedIndex != 0;
        }

        private void ColorBoxMinimum_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            // Redraws the preview for the new color unless construction is still in progress.
            if (!locked) UpdateSample();
        }

        private void DropDownButtonColumnRun_Opened(object sender, RoutedEventArgs e)
        {
            // Marks the routed event handled so it does not travel further up the tree.
            e.Handled = true;
            // The handler removes itself, so the tree is built only on the first opening and later
            // openings reuse the same DropDownContent.
            this.dropDownButtonColumnRun.Opened -= new RoutedEventHandler(DropDownButtonColumnRun_Opened);
            var treeView = new StiTreeView();
            treeView.Width = 250;
            treeView.Height = 300;
            // The tree's Tag holds a reference to this control.
            treeView.Tag = this;

            // The current header text is passed along with the report when filling the tree.
            this.conditionsWindow.dataBuilder.BuildTreeView(this.conditionsWindow.report, treeView, this.dropDownButtonColumnRun.Header.ToString());
            // Double-clicks in the tree are handled by the owning window rather than by this
            // control.
            treeView.MouseDoubleClick += this.conditionsWindow.TreeView_MouseDoubleClick;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);
            this.dropDownButtonColumnRun.DropDownContent = treeView;
        }
        #endregion        
    }
}
