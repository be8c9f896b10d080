using System;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Shows the exceptions that the program catches: through CustomExceptionProvider when one
    /// is set, otherwise in a message box, unless messages are hidden.
    /// </summary>
    public static class StiExceptionProvider
    {
        #region Properties
        /// <summary>
        /// Gets or sets the provider which, when set, shows every exception instead of the message
        /// box.
        /// </summary>
        public static IStiCustomExceptionProvider CustomExceptionProvider { get; set; }

        /// <summary>
        /// Gets or sets a value which, when true, shows no message.
        /// </summary>
        public static bool HideMessages { get; set; }

        /// <summary>
        /// Gets or sets a value which, when true together with HideMessages, swallows exceptions
        /// instead of throwing them again.
        /// </summary>
        public static bool HideExceptions { get; set; }

        /// <summary>
        /// Gets or sets the address to which exception reports may be sent; none by default.
        /// </summary>
        public static string ServerUrl { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the exception. With messages hidden it is thrown again, unless HideExceptions is
        /// set; with rethrow, the caller is told to throw it instead (the result is true).
        /// </summary>
        public static bool Show(Exception exception, Form owner) => Show(exception, false, owner);

        public static bool Show(Exception exception, bool rethrow = false, Form owner = null)
        {
            if (CustomExceptionProvider != null)
            {
                CustomExceptionProvider.Show(exception);
            }
            else if (!HideMessages)
            {
                var text = exception.Message;
                var title = StiLocalization.Get("Errors", "Error");

                if (owner != null)
                    MessageBox.Show(owner, text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
