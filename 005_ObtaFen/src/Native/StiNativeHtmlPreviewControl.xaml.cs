/*
 * Constructor that loads the XAML layout of the HTML preview control.
 */
using System.Windows.Controls;

namespace ObtaFen.Native
{
    public partial class StiNativeHtmlPreviewControl : UserControl
    {
        public StiNativeHtmlPreviewControl()
        {
            this.InitializeComponent();
        }
    }
}
