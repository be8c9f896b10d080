using System;
using System.Windows;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// The WPF window of a report form, which StiWpfDialogsProvider fills with the form's controls and shows modally.
    /// DialogResultValue is true once an OK button of the form was clicked; setting it closes the window shown modally
    /// with that result. Any other close leaves it false (the form counts as cancelled).
    /// </summary>
    public class StiDialogWindow : Window
    {
        #region Fields
        private bool isModal;
        #endregion

        #region Properties
        private bool dialogResultValue;
        public bool DialogResultValue
        {
            get { return dialogResultValue; }
            set
            {
                dialogResultValue = value;
                if (value && isModal && IsVisible)
                    DialogResult = true;
            }
        }
        #endregion

        #region Methods
        public new bool? ShowDialog()
        {
            dialogResultValue = false;
            isModal = true;
            try
            {
                return base.ShowDialog();
            }
            finally
            {
                isModal = false;
            }
        }
        #endregion
    }
}
