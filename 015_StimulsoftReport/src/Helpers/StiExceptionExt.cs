using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Writes an exception to the log of the program, with the object that met it and a message.
    /// </summary>
    public static class StiExceptionExt
    {
        #region Methods
        public static void Log(this Exception exception, object sender)
        {
            var type = sender as Type ?? sender?.GetType();
            StiLogService.Write(type, exception);
        }

        public static StiLoggedException Log(this Exception exception, object sender, string message)
        {
            var type = sender as Type ?? sender?.GetType();
            StiLogService.Write(type, $"{message} {exception}");
            return new StiLoggedException(exception);
        }
        #endregion
    }
}
