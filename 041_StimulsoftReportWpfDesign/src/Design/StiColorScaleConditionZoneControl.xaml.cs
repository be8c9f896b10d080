using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign.Design
{
    /// <summary>
    /// One color scale condition in the conditions editor (StiConditionsEditorWindow): the column,
    /// two or three colors and the minimum, mid and maximum points that the editor fills in and reads
    /// back into a StiColorScaleCondition, with a sample of the scale. Written here from the editor's
    /// calls: no part holds it.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColorScaleConditionZoneControl : UserControl, IStiConditionZoneControl
    {
        #region Fields
        internal StiConditionsEditorWindow conditionsWindow;
        #endregion

        #region IStiConditionZoneControl
        public void SetTextColumn(string text)
        {
            this.cbColumnRun.Header = text;
            this.cbColumnRun.IsChecked = false;
        }

        public bool IsChecked { get; set; }
        #endregion

        #region Methods
        private void Localize()
        {
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column") + ":";
            this.labelScaleType.Text = StiLocalization.Get("PropertyMain", "Type") + ":";
            this.labelMinimum.Text = StiLocalization.Get("PropertyMain", "Minimum");
            this.labelMid.Text = StiLocalization.Get("PropertyMain", "Mid");
            this.labelMaximum.Text = StiLocalization.Get("PropertyMain", "Maximum");
            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type") + ":";
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value") + ":";
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color") + ":";
        }

        /// <summary>
        /// Shows the mid point only for a three-color scale and paints the sample from the minimum
        /// color (through the mid color) to the maximum color.
        /// </summary>
        public void UpdateSample()
        {
            var threeColors = this.comboBoxScaleType.SelectedIndex != 0;
            var midVisibility = threeColors ? Visibility.Visible : Visibility.Hidden;
            this.labelMid.Visibility = midVisibility;
            this.comboBoxMid.Visibility = midVisibility;
            this.textBoxMid.Visibility = midVisibility;
            this.colorBoxMid.Visibility = midVisibility;

            var brush = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = new Point(1, 0) };
            brush.GradientStops.Add(new GradientStop(this.colorBoxMinimum.SelectedColor, 0));
            if (threeColors) brush.GradientStops.Add(new GradientStop(this.colorBoxMid.SelectedColor, 0.5));
            brush.GradientStops.Add(new GradientStop(this.colorBoxMaximum.SelectedColor, 1));
            this.sample.Background = brush;
        }

        private void Changed(object sender, RoutedEventArgs e)
        {
            if (this.IsInitialized) UpdateSample();
        }

        private void ListBoxItem_Delete(object sender, EventArgs e)
        {
            this.conditionsWindow.RemoveCondition(this.itemView);
        }
        #endregion

        public StiColorScaleConditionZoneControl(StiConditionsEditorWindow conditionsWindow)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // The item is hosted by the conditions window's list; its Tag leads back here.
            this.Content = null;
            this.itemView.Tag = this;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);

            this.conditionsWindow = conditionsWindow;
            this.cbColumnRun.Header = string.Empty;
            this.Localize();
            this.treeView.Tag = this;
        }
    }
}
