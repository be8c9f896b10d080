/*
 * A WPF user control that previews a cross-tab style, showing its name and painting two rectangles
 * in its color. The style object is kept in Tag.
 */
#region Using

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiWpfStyleCrossTabControl : UserControl
    {
        #region Constructor/Destructor	

        public StiWpfStyleCrossTabControl(StiCrossTabStyle crossTabStyle)
        {
            // Must run first, since labelName, rect1 and rect2 are created by the markup it loads.
            this.InitializeComponent();

            // In the XAML designer it returns before the style is read, so the markup defaults
            // stay.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Tag keeps the style so code holding this control can get it back; a null style
            // throws on the next line.
            this.Tag = crossTabStyle;
            this.labelName.Text = crossTabStyle.Name;
            // The System.Drawing color is converted to a WPF color, and both rectangles get the
            // same brush color.
            this.rect1.Fill = new SolidColorBrush(Stimulsoft.Controls.Wpf.Extensions.ToWpfColor(crossTabStyle.Color));
            this.rect2.Fill = new SolidColorBrush(Stimulsoft.Controls.Wpf.Extensions.ToWpfColor(crossTabStyle.Color));
        }
        #endregion
    }
}
