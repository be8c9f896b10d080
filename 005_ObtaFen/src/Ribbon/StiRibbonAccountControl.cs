/*
 * Shows the account group in the ribbon menu: the constructor keeps the menu, puts an account
 * control built for the designer's root window into the presenter, and then sets the group label.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace ObtaFen.Ribbon
{
	[DesignTimeVisible(false)]
	public partial class StiRibbonAccountControl : UserControl
    {
        #region Fields
        private StiCloudNativeRibbonMenu nativateRibbonMenu;
        #endregion

        #region Methods
        public void Localize()
        {
            this.groupLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Account");
        }
        #endregion

        public StiRibbonAccountControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.nativateRibbonMenu = nativateRibbonMenu;

            // The hosted control comes from the current account's AccountCreater, which is given
            // the designer's root window handle.
            this.presenter.Content = Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetAccountControl(nativateRibbonMenu.DesignerControl.Parameters.GetRootWindowHandle());
            Localize();
        }
    }
}
