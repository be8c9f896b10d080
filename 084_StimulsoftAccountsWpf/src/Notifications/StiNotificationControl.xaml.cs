/*
 * Shows one account notice in a WPF user control and raises EventClosed when the user dismisses it
 * or moves on to installing an update. The constructor reads the notice arguments once and keeps
 * the developer build, the renew link and the owner window handle in fields that the click
 * handlers use later. InitializeComponent runs first, then the text is filled, then the icon, the
 * buttons, the visibility of the optional blocks and the captions are set from the notice. Links
 * open through process starts, and most of their failures are swallowed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Notifications
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiNotificationControl : UserControl
    {
        /// <summary>
        /// Raised with a null sender and null arguments, so subscribers learn only that the notice
        /// is finished.
        /// </summary>
        public event EventHandler EventClosed;

        /// <summary>
        /// Public, so the hosting code can close the notice the same way the buttons do.
        /// </summary>
        public void InvokeEventClosed()
        {
            EventClosed?.Invoke(null, null);
        }

        /// <summary>
        /// Stays null when the notice carries no build or a build of another type; CheckState and
        /// Localize use it to decide whether the what's-new entry appears.
        /// </summary>
        private Server.Objects.StiDeveloperBuild currentBuild = null;
        /// <summary>
        /// When this is null or empty, the renew button opens the language-specific store page
        /// instead.
        /// </summary>
        private string actionRenewUrl = null;

        /// <summary>
        /// Window handle passed to the update window's ShowDialog so the dialog opens over the host
        /// window.
        /// </summary>
        private nint intPtr;

        public StiNotificationControl(Base.Server.StiAccountNotificationEventArgs accountMessage, nint intPtr)
        {
            // Must run before anything else, because every later step writes to elements declared
            // in the markup.
            this.InitializeComponent();
            this.intPtr = intPtr;

            // The 'as' cast yields null instead of throwing when Build is null or another type.
            this.currentBuild = accountMessage.Build as Stimulsoft.Server.Objects.StiDeveloperBuild;
            this.actionRenewUrl = accountMessage.ActionRenewUrl;

            this.textBlockTitle.Text = StiAccountNoticeLocalization.GetNoticeTitle(accountMessage.Title).ToUpper();
            // The message is the lead-in text, a carriage return, then the localized notice text;
            // the version argument is null when there is no developer build.
            this.textBlockMessage.Text = accountMessage.BeforeTextMessage + "\r" + StiAccountNoticeLocalization.GetNoticeMessage(accountMessage.Message, this.currentBuild?.Version);

            BuildIcon(accountMessage.Icon);
            BuildButtons(accountMessage.Button);
            // Runs after currentBuild is assigned, because the what's-new visibility depends on
            // it.
            CheckState(accountMessage.Message.Ident);

            Localize();
            // Rebuilds the contact line from the notice ident, replacing whatever inlines the
            // markup held.
            LocalizePleaseContact(accountMessage.Message.Ident);
        }

        private void Localize()
        {
            // Without a build there is no version to format, so the caption is left as it is and
            // CheckState collapses it.
            if (this.currentBuild != null)
                this.textBlockWhatsNewParent.Content = string.Format(Base.Localization.StiLocalization.Get("Report", "WhatsNewInVersion"), this.currentBuild.Version);

            // Removing '&' strips the access-key marker, so a caption such as "&Ok" appears as
            // "Ok".
            this.buttonClose.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonContinue.Content = Base.Localization.StiLocalization.Get("DesignerFx", "Continue");
            this.buttonRenew.Content = Base.Localization.StiLocalization.Get("Cloud", "ButtonRenew");
            this.buttonPurchase.Content = Base.Localization.StiLocalization.Get("Cloud", "ButtonPurchase");
            this.buttonUpdate.Content = Base.Localization.StiLocalization.Get("Permissions", "SystemUpdate");
            this.buttonLater.Content = Base.Localization.StiLocalization.Get("Cloud", "ButtonLater");
        }

        private void LocalizePleaseContact(Base.StiNoticeIdent ident)
        {
            // text1 comes before the link, text3 is the link's visible text and text2 follows it;
            // the trial and max-activations branches leave text2 empty.
            string text1 = "";
            string text2 = "";
            string text3 = "";
            string navigatePath = "";

            if (ident == Base.StiNoticeIdent.Trial)
            {
                text1 = Base.Localization.Loc.Get("Notices", "ActivationTrialExtend1");
                text3 = Base.Localization.Loc.Get("Notices", "ActivationTrialExtend2");
                navigatePath = "mailto: sales@vendor.example?subject=Extend%20My%20Stimulsoft%20Trial";
            }

            else if (ident == Base.StiNoticeIdent.MaxActiveActivations)
            {
                text1 = Base.Localization.Loc.Get("Notices", "ActivationMaxActivationsReached1");
                text3 = Base.Localization.Loc.Get("Notices", "ActivationMaxActivationsReached2");
                navigatePath = "https://devs.vendor.example";
            }

            else
            {
                text1 = Base.Localization.Loc.Get("Notices", "ActivationContact1");
                text2 = Base.Localization.Loc.Get("Notices", "ActivationContact2");
                text3 = "sales@vendor.example";
                navigatePath = "mailto: sales@vendor.example?subject=My%20Stimulsoft%20Account%20Is%20Locked";
            }

            // Clearing first stops a second call from appending to the text built earlier.
            this.textBlockPleaseContact.Inlines.Clear();
            this.textBlockPleaseContact.Inlines.Add(text1);

            var hyperlink = new System.Windows.Documents.Hyperlink { NavigateUri = new Uri("mailto: sales@vendor.example") };
            hyperlink.Inlines.Add(text3);

            // The handler captures navigatePath, which was chosen per ident above. The empty catch
            // means a failed launch leaves the notice open and unchanged.
            hyperlink.Click += (s, e) =>
            {
                try
                {
                    System.Diagnostics.Process.Start(navigatePath);
                }
                catch
                {

                }
            };

            this.textBlockPleaseContact.Inlines.Add(hyperlink);
            this.textBlockPleaseContact.Inlines.Add(text2);
        }

        /// <summary>
        /// Shows the what's-new entry only when a developer build is present, and the contact line
        /// only for the three idents that LocalizePleaseContact words specifically.
        /// </summary>
        private void CheckState(Base.StiNoticeIdent ident)
        {
            this.textBlockWhatsNewParent.Visibility = this.currentBuild != null ? Visibility.Visible : Visibility.Collapsed;

            this.textBlockPleaseContact.Visibility = ident == Base.StiNoticeIdent.Expired ||
                ident == Base.StiNoticeIdent.Trial ||
                ident == Base.StiNoticeIdent.MaxActiveActivations ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// SubscriptionsOut10 and GracePeriod10 use the same image. Any value not listed leaves the
        /// image empty. The icons are Base's (this control named MaxActivations MaximumActivations, the
        /// subscription notices UpdateAvailable10/20 and the grace periods StartTrialOut10/30).
        /// </summary>
        private void BuildIcon(Base.Server.StiAccountMessageIcon icon)
        {
            // Every listed case loads its picture into imageMessage with the same scale mode and
            // flag. GracePeriod30 maps to the SubscriptionsOut30 picture, which no other value
            // uses.
            switch (icon)
            {
                case Base.Server.StiAccountMessageIcon.MaxActivations:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.MaxActivations(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.TrialExpired:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.TrialExpired(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.Expired:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.Expired(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.SubscriptionExpired:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.SubscriptionExpired(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.Locked:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.Locked(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.Purchase:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.Purchase(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.Message:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.Message(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.NewProduct:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.NewProduct(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.SubscriptionsOut10:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.SubscriptionsOut10(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.SubscriptionsOut20:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.SubscriptionsOut20(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.GracePeriod10:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.SubscriptionsOut10(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;

                case Base.Server.StiAccountMessageIcon.GracePeriod30:
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Accounts.Wpf.Images.StiAccountImages.NotificationsBig.SubscriptionsOut30(), this.imageMessage, Stimulsoft.Base.StiScaleImageMode.Default, false);
                    break;
            }
        }

        /// <summary>
        /// Each case makes exactly one button the default. Any value not listed leaves every button
        /// collapsed. The buttons are Base's (this control named Ok Close and LaterUpdate Update).
        /// </summary>
        private void BuildButtons(Base.Server.StiAccountMessageButton button)
        {
            // Each case returns at once and only sets buttons to Visible. Renew also shows
            // Continue but leaves it non-default, and LaterUpdate shows Later next to the default
            // Update button.
            switch (button)
            {
                case Base.Server.StiAccountMessageButton.Ok:
                    this.buttonClose.Visibility = Visibility.Visible;
                    this.buttonClose.IsDefault = true;
                    return;

                case Base.Server.StiAccountMessageButton.Renew:
                    this.buttonRenew.Visibility = Visibility.Visible;
                    this.buttonRenew.IsDefault = true;

                    this.buttonContinue.Visibility = Visibility.Visible;
                    return;

                case Base.Server.StiAccountMessageButton.Purchase:
                    this.buttonPurchase.Visibility = Visibility.Visible;
                    this.buttonPurchase.IsDefault = true;
                    return;

                case Base.Server.StiAccountMessageButton.LaterUpdate:
                    this.buttonLater.Visibility = Visibility.Visible;

                    this.buttonUpdate.Visibility = Visibility.Visible;
                    this.buttonUpdate.IsDefault = true;
                    return;
            }
        }

        /// <summary>
        /// Prefers the renew link that came with the notice. Failures from either launch are
        /// swallowed.
        /// </summary>
        private void ButtonRenew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.actionRenewUrl))
                {                    
                    // The language segment is "ru" only when the localization is Russian and "en"
                    // otherwise.
                    var path = Base.Localization.StiLocalization.IsRussian ? "ru" : "en";
                    System.Diagnostics.Process.Start($"https://www.vendor.example/{path}/online-store");
                }
                else
                {
                    System.Diagnostics.Process.Start(this.actionRenewUrl);
                }
            }
            catch
            {

            }
        }

        private void ButtonPurchase_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike renew, purchase always opens the store page built from the language code.
                var path = Base.Localization.StiLocalization.IsRussian ? "ru" : "en";
                var url = $"https://www.vendor.example/{path}/online-store";

                // In the BI creator designer a fragment is appended that points the store page at
                // its cloud reports section.
                if (Report.StiOptions.Designer.IsBICreatorDesigner)
                    url += "#cloud/reports";

                System.Diagnostics.Process.Start(url);
            }
            catch
            {

            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            InvokeEventClosed();
        }

        /// <summary>
        /// The update window is modal, so InvokeEventClosed after ShowDialog runs only once the
        /// dialog is closed. If the user starts the install, Window_StartInstall has already raised
        /// EventClosed, so subscribers can receive it twice.
        /// </summary>
        private void ButtonUpdate_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiUpdateWindow();
            window.StartInstall += this.Window_StartInstall;
            window.ShowDialog(intPtr);
            InvokeEventClosed();
        }

        /// <summary>
        /// Closes the notice as soon as the update window reports that installation is starting.
        /// </summary>
        private void Window_StartInstall(object sender, EventArgs e)
        {
            InvokeEventClosed();
        }

        private void WhatsNew_Click(object sender, RoutedEventArgs e)
        {
            // The language code and the product type ("desktop" for the desktop app, otherwise
            // "ultimate") become path segments, and the build version becomes the query value.
            var lCode = Base.Localization.StiLocalization.IsRussian ? "ru" : "en";
            var productType = Report.StiStimulsoftApps.IsDesktopApp ? "desktop" : "ultimate";

            string navigatePath = $"https://www.vendor.example/{lCode}/changes/{productType}?build={this.currentBuild.Version}";
            // Opens through Base.StiProcess rather than Process.Start, with no local try/catch.
            Base.StiProcess.Start(navigatePath);
        }
    }
}
