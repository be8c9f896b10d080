/*
 * Builds a preview tile for a table style. The constructor keeps the style in Tag and shows its
 * name. It paints the header and footer rectangles. It gives the six data cells, two rows of
 * three, the style's data background and grid border brushes.
 */
using Stimulsoft.Controls.Wpf;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    /// <summary>
    /// Interaction logic for StiCloudStyleTableControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudStyleTableControl : UserControl
    {
        #region Methods

        public StiCloudStyleTableControl(StiTableStyle tableStyle)
        {
            InitializeComponent();

            // At design time the XAML defaults stay in place and tableStyle is never read.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Tag = tableStyle;

            this.styleTable.Visibility = Visibility.Visible;

            this.nameTable.Text = tableStyle.Name;

            this.headerRect.Fill = tableStyle.HeaderColor.ToWpfBrush();
            this.footerRect.Fill = tableStyle.FooterColor.ToWpfBrush();

            // One brush is created and shared by all six cells rather than one per cell; the grid
            // border brush below works the same way.
            var dataColor = tableStyle.DataColor.ToWpfBrush();
            this.gridRect11.Background = dataColor;
            this.gridRect12.Background = dataColor;
            this.gridRect13.Background = dataColor;
            this.gridRect21.Background = dataColor;
            this.gridRect22.Background = dataColor;
            this.gridRect23.Background = dataColor;

            var gridColor = tableStyle.GridColor.ToWpfBrush();
            this.gridRect11.BorderBrush = gridColor;
            this.gridRect12.BorderBrush = gridColor;
            this.gridRect13.BorderBrush = gridColor;
            this.gridRect21.BorderBrush = gridColor;
            this.gridRect22.BorderBrush = gridColor;
            this.gridRect23.BorderBrush = gridColor;
        }

        #endregion
    }
}
