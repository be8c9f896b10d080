/*
 * A user control for the ribbon's Get Started page that only loads its markup and has nothing to
 * localize.
 */
using Stimulsoft.Base.Wpf.SaveLoad;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiRibbonGetStartedUserControl :
        System.Windows.Controls.UserControl,
        IStiRibbonGetStartedUserControl
    {
        public StiRibbonGetStartedUserControl()
        {
            this.InitializeComponent();
        }

        public void Localize()
        {
        }
    }
}
