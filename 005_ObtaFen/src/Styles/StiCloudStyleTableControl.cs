/*
 * Builds a WPF preview of a table style: past the design-mode check it tags itself with the style,
 * shows the name, fills the header and footer rectangles, and paints six grid cells with the
 * style's data and grid colors.
 */
using Stimulsoft.Controls.Wpf;
using System.ComponentModel;
using System.Windows.Media;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleTableControl
    {
        #region Methods
        public StiCloudStyleTableControl(StiTableStyle tableStyle)
        {
            this.InitializeComponent();
            // In the designer only the markup is loaded, so styleTable keeps the visibility the
            // markup gives it and no style color is applied.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = tableStyle;

            this.styleTable.Visibility = System.Windows.Visibility.Visible;
            this.nameTable.Text = tableStyle.Name;
            this.headerRect.Fill = new SolidColorBrush(tableStyle.HeaderColor.ToWpfColor());
            this.footerRect.Fill = new SolidColorBrush(tableStyle.FooterColor.ToWpfColor());

            // One brush instance is shared by all six cells, so they always show the same data
            // color, and any later change to this brush repaints every cell at once.
            var dataBrush = new SolidColorBrush(tableStyle.DataColor.ToWpfColor());
            this.gridRect11.Background = dataBrush;
            this.gridRect12.Background = dataBrush;
            this.gridRect13.Background = dataBrush;
            this.gridRect21.Background = dataBrush;
            this.gridRect22.Background = dataBrush;
            this.gridRect23.Background = dataBrush;

            // The grid color goes only to the cell borders, kept apart from the data fill through
            // a second shared brush.
            var gridBrush = new SolidColorBrush(tableStyle.GridColor.ToWpfColor());
            this.gridRect11.BorderBrush = gridBrush;
            this.gridRect12.BorderBrush = gridBrush;
            this.gridRect13.BorderBrush = gridBrush;
            this.gridRect21.BorderBrush = gridBrush;
            this.gridRect22.BorderBrush = gridBrush;
            this.gridRect23.BorderBrush = gridBrush;
        }
        #endregion
    }
}
