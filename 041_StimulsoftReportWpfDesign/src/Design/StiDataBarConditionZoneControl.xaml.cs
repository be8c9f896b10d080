using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign.Design
{
    /// <summary>
    /// One data bar condition in the conditions editor (StiConditionsEditorWindow): the column, the
    /// minimum and maximum, brush, direction, colors and borders that the editor fills in and reads
    /// back into a StiDataBarCondition, with a sample bar of the chosen colors. Written here from the
    /// editor's calls: no part holds it.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiDataBarConditionZoneControl : UserControl, IStiConditionZoneControl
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
            this.labelMinimum.Text = StiLocalization.Get("PropertyMain", "Minimum") + ":";
            this.labelMaximum.Text = StiLocalization.Get("PropertyMain", "Maximum") + ":";
            this.labelBrush.Text = StiLocalization.Get("PropertyMain", "Brush") + ":";
            this.labelDirection.Text = StiLocalization.Get("PropertyMain", "Direction") + ":";
            this.labelPositiveColor.Text = StiLocalization.Get("PropertyMain", "Positive") + ":";
            this.labelNegativeColor.Text = StiLocalization.Get("PropertyMain", "Negative") + ":";
            this.labelBorders.Text = StiLocalization.Get("PropertyMain", "Borders") + ":";
        }

        /// <summary>
        /// Paints the sample: the positive color, solid or fading to transparent for a gradient
        /// brush, framed in the positive border color when borders are on.
        /// </summary>
        public void UpdateSample()
        {
            var color = this.colorBoxPositiveColor.SelectedColor;
            this.sample.Background = this.comboBoxBrush.SelectedIndex == 0
                ? new SolidColorBrush(color)
                : new LinearGradientBrush(color, Color.FromArgb(0, color.R, color.G, color.B), 0);
            this.sample.BorderBrush = this.comboBoxBorders.SelectedIndex != 0
                ? new SolidColorBrush(this.colorBoxPositiveBorderColor.SelectedColor)
                : Brushes.Transparent;
            this.sample.FlowDirection = this.comboBoxDirection.SelectedIndex == 2 ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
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

        /// <param name="component">The text whose conditions are edited (the bar is drawn in its cell).</param>
        public StiDataBarConditionZoneControl(StiText component, StiConditionsEditorWindow conditionsWindow)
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
