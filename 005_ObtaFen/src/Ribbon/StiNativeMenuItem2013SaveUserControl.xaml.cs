/*
 * Declares a user control, hidden from designer toolboxes, whose constructor only loads the
 * content defined in its XAML.
 */
using System.ComponentModel;
using System.Windows.Controls;


namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    public partial class StiNativeMenuItem2013SaveUserControl : UserControl
    {
        public StiNativeMenuItem2013SaveUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();
        }
    }
}
