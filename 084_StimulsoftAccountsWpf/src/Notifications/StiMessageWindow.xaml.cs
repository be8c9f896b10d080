/*
 * Shows a single account message as a modal dialog. The constructor copies the title and text from
 * the event arguments into two text blocks. It then picks a large icon from the message's icon
 * kind and applies the localized window title and button caption. Callers open it through
 * ShowDialog with a native owner handle. The Continue button and the Escape key both close the
 * window without setting a dialog result.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf.Notifications
{
    public partial class StiMessageWindow : StiWindow, IStiDialogWindow
    {
        #region Constructors
        public StiMessageWindow(Base.Server.StiAccountMessageEventArgs message)
        {
            InitializeComponent();

            textBlockTitle.Text = message.Title;
            textBlockMessage.Text = message.Message;

            // Collapsing, rather than leaving an empty text block, removes a missing title or
            // message from the layout so it takes no space.
            textBlockTitle.Visibility = string.IsNullOrEmpty(message.Title) ? Visibility.Collapsed : Visibility.Visible;
            textBlockMessage.Visibility = string.IsNullOrEmpty(message.Message) ? Visibility.Collapsed : Visibility.Visible;

            BuildIcon(message.Icon);
            Localize();
        }
        #endregion

        #region Methods
        /// <summary>
        /// WindowInteropHelper assigns a raw window handle as the owner, which lets a non-WPF
        /// window own this dialog. The helper variable is not used again after that assignment.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr)
        {
            var wih = new WindowInteropHelper(this) { Owner = intPtr };

            return ShowDialog();
        }

        /// <summary>
        /// The window title and button caption come from the FormDesigner and DesignerFx resource
        /// groups, not from the message.
        /// </summary>
        private void Localize()
        {
            Title = StiLocalization.Get("FormDesigner", "title");
            buttonClose.Content = StiLocalization.Get("DesignerFx", "Continue");
        }

        /// <summary>
        /// Each listed icon kind loads its big image into imageMessage. A kind with no case leaves
        /// imageMessage unchanged. GracePeriod10 reuses the SubscriptionsOut10 image, while
        /// GracePeriod30 loads SubscriptionsOut30.
        /// </summary>
        private void BuildIcon(StiAccountMessageIcon icon)
        {
            switch (icon)
            {
                case StiAccountMessageIcon.Email:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.Email(), imageMessage);
                    break;

                case StiAccountMessageIcon.MaxActivations:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.MaxActivations(), imageMessage);
                    break;

                case StiAccountMessageIcon.TrialExpired:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.TrialExpired(), imageMessage);
                    break;

                case StiAccountMessageIcon.SubscriptionExpired:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.Expired(), imageMessage);
                    break;

                case StiAccountMessageIcon.Expired:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.SubscriptionExpired(), imageMessage);
                    break;

                case StiAccountMessageIcon.Locked:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.Locked(), imageMessage);
                    break;

                case StiAccountMessageIcon.Purchase:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.Purchase(), imageMessage);
                    break;

                case StiAccountMessageIcon.Message:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.Message(), imageMessage);
                    break;

                case StiAccountMessageIcon.NewProduct:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.NewProduct(), imageMessage);
                    break;

                case StiAccountMessageIcon.SubscriptionsOut10:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.SubscriptionsOut10(), imageMessage);
                    break;
                case StiAccountMessageIcon.SubscriptionsOut20:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.SubscriptionsOut20(), imageMessage);
                    break;

                case StiAccountMessageIcon.GracePeriod10:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.SubscriptionsOut10(), imageMessage);
                    break;

                case StiAccountMessageIcon.GracePeriod30:
                    StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.SubscriptionsOut30(), imageMessage);
                    break;
            }
        }
        #endregion

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape is marked handled before closing so the key press is not routed further.
            // Other keys are ignored.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
    }
}
