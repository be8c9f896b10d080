/*
 * Shows a modal notice telling a trial user how many days remain. It offers Continue, which only
 * closes the window, and Purchase, which opens the online store in the browser. DaysLeft is
 * computed from the current account's user. The constructor uses it both for the localized heading
 * and to choose the notice image. Two ShowDialog overloads set the native owner, and one centers
 * the window on a given point while the other centers it on the screen.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    /// <summary>
    /// Interaction logic for StiTrialDaysLeftWindow.xaml
    /// </summary>
    public partial class StiTrialDaysLeftWindow : StiWindow, IStiDialogCenterWindow, IStiDialogWindow
    {
        #region IStiDialogWindow
        bool? IStiDialogWindow.ShowDialog()
        {
            return base.ShowDialog();
        }
        #endregion

        #region IStiDialogCenterWindow
        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {
            // Centers the window on the given point. For example, a width of 400 and a
            // centerOwner.X of 1000 give a Left of 600.
            this.Left = centerOwner.X - this.Width / 2;
            this.Top = centerOwner.Y - this.Height / 2;
            // The helper object only assigns the owner handle and is not kept.
            new WindowInteropHelper(this) { Owner = intPtr };
            return this.ShowDialog();
        }

        public bool? ShowDialog(IntPtr intPtr)
        {
            new WindowInteropHelper(this) { Owner = intPtr };
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            return this.ShowDialog();
        }
        #endregion

        #region Properties
        public Base.StiDesignerSpecification? DesignerSpecification { get; set; }

        /// <summary>
        /// Subtracts the whole days elapsed since Created, truncated, from the trial length in
        /// Days. With Days 30 and Created 10.7 days ago, the result is 30 − 10 = 20. The value goes
        /// negative once elapsed time exceeds Days. It is 0 when there is no user or Days is not
        /// positive.
        /// </summary>
        public int DaysLeft
        {
            get
            {
                var user = StiAccountSettings.CurrentAccount?.User;
                if (user != null && user.Days > 0)
                    return user.Days - (int)(DateTime.Now - user.Created).TotalDays;
                else
                    return 0;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormDesigner", "title");
            // DaysLeft is read here and again in the constructor, and each read uses the current
            // time.
            this.textBlockTitle.Text = string.Format(Base.Localization.Loc.Get("Notices", "YourTrialWillExpire"), this.DaysLeft);
            this.textBlockMessage.Text = Base.Localization.Loc.Get("Notices", "ActivationTrialExpired");
            this.buttonContinue.Content = Base.Localization.Loc.Get("DesignerFx", "Continue");
            this.buttonPurchase.Content = Base.Localization.Loc.Get("Cloud", "ButtonPurchase");
        }

        private void ButtonContinue_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonPurchase_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The store address takes a ru or en language segment. In the BI creator designer,
                // a fragment is appended.
                var lang = Base.Localization.StiLocalization.IsRussian ? "ru" : "en";
                var url = $"https://www.reportvendor.example/{lang}/online-store";
                if (StiOptions.Designer.IsBICreatorDesigner)
                    url += "#cloud/reports";

                // Any exception from launching the browser is swallowed, so the dialog stays open
                // with no message.
                System.Diagnostics.Process.Start(url);
            }
            catch { }
        }
        #endregion

        #region Constructors
        public StiTrialDaysLeftWindow()
        {
            this.InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();

                this.Localize();
                // The image is chosen from the days remaining and written into imageMessage
                // through the ref parameter.
                Images.StiAccountImages.NotificationsGdi.GetTrialDaysLeftImage(this.DaysLeft, ref this.imageMessage);
            }
        }
        #endregion
    }
}
