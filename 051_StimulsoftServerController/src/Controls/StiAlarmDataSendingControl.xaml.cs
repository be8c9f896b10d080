/*
 * Edits the recipient list and subject used for alarm data sending, loading both from
 * StiControllerSettings.DataSending and writing them back on Save. Each text change compares both
 * boxes with the stored values and notifies the parent alarm control only when the changed flag
 * flips.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Server.Controller.Controls
{
    /// <summary>
    ///     Interaction logic for StiAlarmDataSendingControl.xaml
    /// </summary>
    public partial class StiAlarmDataSendingControl
    {
        public StiAlarmDataSendingControl()
        {
            InitializeComponent();

            // Settings are not read in the designer, so the boxes stay empty there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.textBoxEmail.Text = StiControllerSettings.DataSending.Emails;
            this.textBoxSubject.Text = StiControllerSettings.DataSending.Subject;

            this.labelDescription.Text = "Sample: \r\n" +
                "Jane.Doe@gmail.com, \r\nRayen.Roe@gmail.com, \r\n\"John Smith\" <john.smith@hotmail.com>";
        }

        #region Properties

        public bool IsChanged { get; private set; }

        public StiAlarmControl AlarmControl { get; set; }

        #endregion

        #region Methods

        private void UpdateState()
        {
            // Compares against the stored settings, so typing an edit back to its saved text
            // clears the flag again.
            var isChanged = textBoxEmail.Text != StiControllerSettings.DataSending.Emails ||
                textBoxSubject.Text != StiControllerSettings.DataSending.Subject;

            // Notifies the parent only on a transition, not on every keystroke.
            if (IsChanged != isChanged)
            {
                IsChanged = isChanged;
                AlarmControl?.UpdateControlState();
            }
        }

        public void Save()
        {
            StiControllerSettings.DataSending.Emails = this.textBoxEmail.Text;
            StiControllerSettings.DataSending.Subject = this.textBoxSubject.Text;
            StiControllerSettings.Save();

            // Saved values now match the boxes, so later edits are measured against them.
            IsChanged = false;
        }

        #endregion


        #region Event handlers

        private void OnEmailTextChanged(object sender, TextChangedEventArgs e)
        {
            // The sample text shows only while the email box is empty.
            labelDescription.Visibility = textBoxEmail.Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
            UpdateState();
        }

        private void OnSubjectTextChanged(object sender, TextChangedEventArgs e) => UpdateState();

        #endregion
    }
}
