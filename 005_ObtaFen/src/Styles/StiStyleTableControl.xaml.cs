/*
 * A preview tile for a table style. The constructor shows the style's name and paints the header
 * and footer rectangles. It also fills a two-by-three grid of cells, with the data color as
 * background and the grid color as border.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Styles
{
    /// <summary>
    /// Interaction logic for StiStyleTableControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiStyleTableControl : UserControl
    {
        public StiStyleTableControl(StiTableStyle tableStyle)
        {
            this.InitializeComponent();

            // At design time the control stays as defined in the XAML, because nothing from
            // tableStyle is applied.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Keeps the style in Tag so that code holding the control can get it back.
            this.Tag = tableStyle;
            this.styleTable.Visibility = Visibility.Visible;
            this.nameTable.Text = tableStyle.Name;
            this.headerRect.Fill = tableStyle.HeaderColor.ToWpfBrush();
            this.footerRect.Fill = tableStyle.FooterColor.ToWpfBrush();

            // One brush per color is created and shared by all six cells, so each color is
            // converted only once.
            var brushData = tableStyle.DataColor.ToWpfBrush();
            this.gridRect11.Background = brushData;
            this.gridRect12.Background = brushData;
            this.gridRect13.Background = brushData;
            this.gridRect21.Background = brushData;
            this.gridRect22.Background = brushData;
            this.gridRect23.Background = brushData;

            var brushGrid = tableStyle.GridColor.ToWpfBrush();
            this.gridRect11.BorderBrush = brushGrid;
            this.gridRect12.BorderBrush = brushGrid;
            this.gridRect13.BorderBrush = brushGrid;
            this.gridRect21.BorderBrush = brushGrid;
            this.gridRect22.BorderBrush = brushGrid;
            this.gridRect23.BorderBrush = brushGrid;
        }
    }
}
