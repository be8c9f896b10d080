/*
 * Edits one send-email action inside the scheduler window. InitData fills the recipient, subject
 * and body boxes and the attached-file list from a saved action. UpdateFilesState then draws one
 * check box for each run-report action, ticked when its ID is in that list, and the check handlers
 * add or remove IDs. Validate checks the three text boxes before ApplyData writes the text and the
 * list back. Errors appear in the window's shared error label, and editing any of the three boxes
 * hides it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Localization;
using System.Windows.Interop;

namespace Stimulsoft.TaskScheduler.UI.Actions
{
    [DesignTimeVisible(false)]
    public partial class StiSendEmailActionControl : UserControl, IStiActionControl
    {
        #region Methods

        /// <summary>
        /// Checks the boxes in the order To, Subject, Message and stops at the first empty one. It
        /// switches to the actions tab, shows the localized "not set" message naming that field and
        /// focuses it. Only a length of zero fails, so text made only of spaces passes.
        /// </summary>
        public bool Validate()
        {
            if (this.textBoxEmailList.Text.Length == 0)
            {
                this.schedulerWindow.tabControl.SelectedItem = this.schedulerWindow.tabItemActions;
                this.schedulerWindow.error.Text = string.Format(StiLocalization.Get("Scheduler", "MessagePropertyNotSet"),
                    StiLocalization.Get("Scheduler", "LabelTo"));
                this.schedulerWindow.error.Visibility = Visibility.Visible;
                this.textBoxEmailList.Focus();
                return false;
            }

            if (this.textBoxSubject.Text.Length == 0)
            {
                this.schedulerWindow.tabControl.SelectedItem = this.schedulerWindow.tabItemActions;
                this.schedulerWindow.error.Text = string.Format(StiLocalization.Get("Scheduler", "MessagePropertyNotSet"),
                    StiLocalization.Get("Scheduler", "LabelSubject"));
                this.schedulerWindow.error.Visibility = Visibility.Visible;
                this.textBoxSubject.Focus();
                return false;
            }

            if (this.textBoxBody.Text.Length == 0)
            {
                this.schedulerWindow.tabControl.SelectedItem = this.schedulerWindow.tabItemActions;
                this.schedulerWindow.error.Text = string.Format(StiLocalization.Get("Scheduler", "MessagePropertyNotSet"),
                    StiLocalization.Get("Scheduler", "LabelMessage"));
                this.schedulerWindow.error.Visibility = Visibility.Visible;
                this.textBoxBody.Focus();
                return false;
            }

            return true;
        }

        internal void ApplyData(StiSendEmailActionItem action)
        {
            // Split on commas, then trim each entry. A list saved as "a@x,\r\nb@x" gives "a@x"
            // and "b@x", without the line break and spaces written before it. Empty entries, such
            // as one after a trailing comma, are dropped.
            action.To = this.textBoxEmailList.Text.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
            action.Subject = this.textBoxSubject.Text;
            action.Body = this.textBoxBody.Text;
            // This assigns the list instance itself, so ticking a box later also changes
            // action.Files.
            action.Files = this.files;
        }

        /// <summary>
        /// Actions of any other type are ignored. File IDs are appended to whatever the list
        /// already holds.
        /// </summary>
        public void InitData(StiActionItem action)
        {
            var sendEmailAction = action as StiSendEmailActionItem;
            if (sendEmailAction == null) return;

            this.textBoxEmailList.Text = ConvertToEmailList(sendEmailAction.To);
            this.textBoxSubject.Text = sendEmailAction.Subject;
            this.textBoxBody.Text = sendEmailAction.Body;

            if (sendEmailAction.Files != null)
            {
                this.files.AddRange(sendEmailAction.Files);
            }
        }

        /// <summary>
        /// Rebuilds the panel on every call. currentIndex counts every action, not only the report
        /// ones, so each label shows the action's position in the whole collection. For example,
        /// [email, report, report] gives report labels numbered 2 and 3.
        /// </summary>
        public void UpdateFilesState(StiActionItemCollection actions)
        {
            this.panelFiles.Children.Clear();
            int currentIndex = 1;
            foreach (var action in actions)
            {
                if (action is StiRunReportActionItem reportAction)
                {
                    StiCheckBox checkBox = new StiCheckBox()
                    {
                        Content = StiActionsSchedulerControl.CreateItemContent(reportAction, currentIndex),
                        Margin = new Thickness(0, 6, 0, 6),
                        Tag = reportAction.ID,
                        IsChecked = this.files.Contains(reportAction.ID)
                    };
                    // The handlers are attached after IsChecked is set in the initializer, so
                    // setting the starting state does not fire them.
                    checkBox.Checked += CheckBoxFile_Checked;
                    checkBox.Unchecked += CheckBoxFile_Unchecked;
                    this.panelFiles.Children.Add(checkBox);
                }
                currentIndex++;
            }
        }

        /// <summary>
        /// Joins the non-empty entries with a comma and a line break, skipping null or empty items.
        /// For example, ["a@x", "", "b@x"] becomes "a@x," then a new line, then "b@x". ApplyData
        /// splits this form back into the same entries.
        /// </summary>
        private string ConvertToEmailList(List<string> list)
        {
            if (list == null || list.Count == 0) return string.Empty;

            // Becomes true once something has been written, so a separator goes only between
            // entries and never before the first one.
            bool isString = false;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int indexItem = 0; indexItem < list.Count; indexItem++)
            {
                string item = list[indexItem];
                if (!string.IsNullOrEmpty(item))
                {
                    if (isString)
                    {
                        sb.Append(",");
                        sb.AppendLine();
                    }

                    sb.Append(item);
                    isString = true;
                }
            }

            return sb.ToString();
        }

        private void Localize()
        {
            this.labelTo.Text = StiLocalization.Get("Scheduler", "LabelTo");
            this.labelSubject.Text = StiLocalization.Get("Scheduler", "LabelSubject");
            this.labelMessage.Text = StiLocalization.Get("Scheduler", "LabelMessage");
            this.labelFiles.Text = StiLocalization.Get("Scheduler", "GroupBoxFiles");

            // The sample shows that entries are separated by commas and may include a display name
            // in quotes.
            this.textBoxEmailList.Watermark = "Sample: \r\nuser.one@mail.example, \r\nuser.two@mail.example, \r\n\"Sample User\" <sample.user@mail.example>";
        }

        private void DoScaling()
        {
            this.buttonEditBody.Content = StiControlsWpfImages.Actions.Edit().ToImage();
        }
        #endregion
        #region Handlers
        /// <summary>
        /// Hides the error as soon as the user edits the field that caused it. The subject and body
        /// handlers below do the same.
        /// </summary>
        private void TextBoxEmailList_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.schedulerWindow.error.Visibility = Visibility.Hidden;
        }

        private void CheckBoxFile_Unchecked(object sender, RoutedEventArgs e)
        {
            // Tag holds the report action's ID, set in UpdateFilesState.
            var id = (string)((StiCheckBox)sender).Tag;

            if (this.files.Contains(id))
                this.files.Remove(id);
        }

        private void CheckBoxFile_Checked(object sender, RoutedEventArgs e)
        {
            var id = (string)((StiCheckBox)sender).Tag;

            // The Contains check keeps each ID in the list at most once.
            if (!this.files.Contains(id))
                this.files.Add(id);
        }

        private void TextBoxSubject_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.schedulerWindow.error.Visibility = Visibility.Hidden;
        }

        private void TextBoxBody_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.schedulerWindow.error.Visibility = Visibility.Hidden;
        }

        private void ButtonEditBody_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click as handled so the routed event does not travel further up the tree.
            e.Handled = true;

            string htmlText = this.textBoxBody.Text;
            // The scheduler window's handle is passed to the editor as its owner. The body is
            // replaced only when the editor returns true, so cancelling keeps the old text.
            if (StiHtmlEditor.EditHtmlText(ref htmlText, new WindowInteropHelper(this.schedulerWindow).Handle))
            {
                this.textBoxBody.Text = htmlText;
            }
        }
        #endregion
        #region Fields

        /// <summary>
        /// Supplied by the constructor and used for the error label, the tab control and the
        /// editor's owner handle.
        /// </summary>
        private StiSchedulerWindow schedulerWindow;
        /// <summary>
        /// IDs of the run-report actions whose output is attached to the email.
        /// </summary>
        private List<string> files = new List<string>();

        #endregion
    }
}
