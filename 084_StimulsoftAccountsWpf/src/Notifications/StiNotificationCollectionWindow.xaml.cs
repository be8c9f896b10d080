/*
 * Pages through a list of account notifications in one modal window, showing one
 * StiNotificationControl at a time. The constructor keeps the message list and shows the
 * navigation panel only when there is more than one. The first page is built on Loaded. Previous,
 * Next and a control's own close event shift indexMessage, and Build wraps it around the list ends
 * before replacing the content. On close, if StiAccountMessageHelper.IsDesignerShouldBeClosed is
 * set, the WinForms application is exited.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using SF = System.Windows.Forms;

namespace Stimulsoft.Accounts.Wpf.Notifications
{
    public partial class StiNotificationCollectionWindow : StiWindow, IStiDialogCenterWindow
    {
        #region Properties
        /// <summary>
        /// messages is the list from the event arguments, and indexMessage is the zero-based page
        /// shown. intPtr is the owner handle passed to each notification control.
        /// </summary>
        private List<StiAccountNotificationEventArgs> messages;
        private int indexMessage;
        private IntPtr intPtr;
        #endregion

        #region Constructors
        public StiNotificationCollectionWindow(StiAccountNotificationCollectionEventArgs accountMessageCollection)
        {
            InitializeComponent();
            // Hiding minimize and maximize waits for SourceInitialized, when the WPF window first
            // has its native handle.
            SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();

            messages = accountMessageCollection.Messages;
            panelNavigation.Visibility = messages.Count > 1 ? Visibility.Visible : Visibility.Collapsed;

            Localize();
        }

        public void Localize()
        {
            Title = StiLocalization.Get("FormDesigner", "title");
        }
        #endregion

        #region Methods
        public bool? ShowDialog(IntPtr intPtr)
        {
            this.intPtr = intPtr;
            var wih = new WindowInteropHelper(this) { Owner = intPtr };

            return ShowDialog();
        }

        /// <summary>
        /// Centers on the given point by subtracting half of Width and Height. For example, a
        /// center of (800, 600) with a 400×300 window gives Left 600 and Top 450.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {
            Left = centerOwner.X - (Width / 2);
            Top = centerOwner.Y - (Height / 2);

            var wih = new WindowInteropHelper(this) { Owner = intPtr };

            return ShowDialog();
        }

        /// <summary>
        /// A null or empty list builds nothing. Otherwise the index is wrapped and shown one-based,
        /// and the previous control is removed before a new one is added and subscribed.
        /// </summary>
        private void Build()
        {
            if (messages == null || messages.Count == 0) return;

            CheckIndexMessage();

            indexTextBlock.Text = (indexMessage + 1).ToString();

            gridContent.Children.Clear();

            var messageControl = new StiNotificationControl(messages[indexMessage], intPtr);
            messageControl.EventClosed += MessageControl_EventClosed;
            gridContent.Children.Add(messageControl);
        }

        /// <summary>
        /// The index wraps both ways. With 3 messages, -1 becomes 2 and 3 becomes 0.
        /// </summary>
        private void CheckIndexMessage()
        {
            if (indexMessage < 0)
                indexMessage = messages.Count - 1;

            if (indexMessage > messages.Count - 1)
                indexMessage = 0;
        }
        #endregion

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Build();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // If exiting the application throws, the handler falls back to calling Close on this
            // window.
            if (StiAccountMessageHelper.IsDesignerShouldBeClosed)
            {
                try
                {
                    SF.Application.Exit();
                }
                catch
                {
                    Close();
                }
            }
        }

        private void MessageControl_EventClosed(object sender, EventArgs e)
        {
            // Dismissing the last message closes the window. The index still advances afterwards,
            // and Build wraps it back to the first message.
            if (indexMessage == messages.Count - 1)
            {
                Close();
            }

            indexMessage++;

            Build();
        }

        private void ButtonPrevious_Click(object sender, RoutedEventArgs e)
        {
            indexMessage--;

            Build();
        }

        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            indexMessage++;

            Build();
        }
    }
}
