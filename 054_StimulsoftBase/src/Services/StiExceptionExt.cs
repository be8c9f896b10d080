using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Writes an error to the log service on behalf of the object that caught it.
    /// </summary>
    public static class StiExceptionExt
    {
        public static void Log(this Exception exception, object sender)
        {
            StiLogService.Write(sender?.GetType(), exception);
        }
    }
}
