using System;
using System.Windows;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.Exceptions
{
    /// <summary>
    /// Reports an exception of the V3 WPF designers and wizards: to the custom exception provider where one is set,
    /// else in a message box with the exception's message; with messages hidden it is thrown again (or, with rethrow,
    /// the caller is told to throw it) unless exceptions are hidden too.
    /// </summary>
    public static class StiWpfExceptionProvider
    {
        #region Properties
        public static bool HideMessages { get; set; }

        public static bool HideExceptions { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when the caller is to throw the exception itself (messages hidden, rethrow set, exceptions not
        /// hidden).
        /// </summary>
        public static bool Show(Exception exception, Window owner = null, bool rethrow = false)
        {
            if (StiExceptionProvider.CustomExceptionProvider != null)
            {
                StiExceptionProvider.CustomExceptionProvider.Show(exception);
            }
            else if (!HideMessages)
            {
                StiMessageBox.Show(owner, exception.Message, exception.GetType().Name, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                if (rethrow)
                    return !HideExceptions;

                if (!HideExceptions)
                    throw exception;
            }
            return false;
        }
        #endregion
    }
}
