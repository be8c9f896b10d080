/*
 * Hosts four account tabs for profile, users, subscriptions and update checks. The constructor
 * applies the theme, loads the markup, localizes the tab titles and sets each tab's icon. A tab's
 * control is created only the first time that tab is selected, and it gets the owner window handle
 * passed to this control. The fields keep those controls so Localize can update whichever ones
 * already exist.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Localization;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Account
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiAccountControl : UserControl, IStiAccountControl
    {
        #region Fields

        /// <summary>
        /// Native window handle from the constructor, handed unchanged to each tab control this
        /// class creates.
        /// </summary>
        private nint intPtrOwner;

        /// <summary>
        /// Each of these stays null until its tab is first selected, which is why Localize calls
        /// them with the null-conditional operator.
        /// </summary>
        private StiAccountProfileControl profileControl = null;
        private StiAccountUsersControl usersControl = null;
        private StiAccountSubscriptionControl subscriptionControl = null;
        private StiAccountUpdateControl updateControl = null;

        #endregion

        public StiAccountControl(nint intPtrOwner)
        {
            StiWpfV3ThemeHelper.InitTheme(this);
            this.InitializeComponent();
            this.intPtrOwner = intPtrOwner;

            this.Localize();

            // Selects the first tab. Tab contents are not built here but by
            // TabControl_SelectionChanged.
            tabControl.SelectedIndex = 0;
            StiControlsWpfImages.InitImage(StiAccountImages.Account.Profile(), imageProfile);
            StiControlsWpfImages.InitImage(StiAccountImages.Account.Users(), imageUsers);
            StiControlsWpfImages.InitImage(StiAccountImages.Account.Subscriptions(), imageSubscription);
            StiControlsWpfImages.InitImage(StiAccountImages.Account.Update(), imageUpdate);
        }

        public void Localize()
        {
            buttonProfileTitle.Text = StiLocalization.Get("Cloud", "TextProfile");
            buttonSubscriptionTitle.Text = StiLocalization.Get("Cloud", "Subscriptions");
            buttonUsersTitle.Text = StiLocalization.Get("Cloud", "Team");
            buttonUpdateTitle.Text = StiLocalization.Get("Cloud", "CheckForUpdate");

            // Only tab controls that have already been created are relocalized. Tabs not yet
            // visited will be localized when they are built.
            this.profileControl?.Localize();
            this.usersControl?.Localize();
            this.subscriptionControl?.Localize();
            this.updateControl?.Localize();
        }

        /// <summary>
        /// Switches to the tab at index 1. The selection handler then builds that tab's content if
        /// it is still empty.
        /// </summary>
        public void SelectedMyTeam()
        {
            tabControl.SelectedIndex = 1;
        }

        #region Actions

        /// <summary>
        /// Builds the selected tab's control only on its first visit. A tab whose Content is
        /// already set is left alone, so each control is created at most once and keeps its state
        /// when the user switches away and back.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tabControl.SelectedItem == buttonProfile)
            {
                if (buttonProfile.Content == null)
                {
                    this.profileControl = new StiAccountProfileControl(intPtrOwner);
                    buttonProfile.Content = this.profileControl;
                }
            }

            else if (tabControl.SelectedItem == buttonUsers)
            {
                if (buttonUsers.Content == null)
                {
                    this.usersControl = new StiAccountUsersControl(intPtrOwner);
                    buttonUsers.Content = this.usersControl;
                }
            }

            else if (tabControl.SelectedItem == buttonSubscription)
            {
                if (buttonSubscription.Content == null)
                {
                    this.subscriptionControl = new StiAccountSubscriptionControl(intPtrOwner);
                    buttonSubscription.Content = this.subscriptionControl;
                }
            }

            else if (tabControl.SelectedItem == buttonUpdate)
            {
                if (buttonUpdate.Content == null)
                {
                    this.updateControl = new StiAccountUpdateControl(intPtrOwner);
                    buttonUpdate.Content = this.updateControl;
                }
            }
        }

        #endregion
    }
}
