#if SERVER
using System;
using System.Text;

#if SERVER || DESKTOP
using Stimulsoft.Base;
#else
using Stimulsoft.Base.Server;
#endif

namespace Stimulsoft.Server
{
    internal class StiExceptionConverter
    {
        internal static string ConvertToString(Exception exception)
        {
            var result = new StringBuilder();
            try
            {
                result = result.AppendLine("Exception.Message: " + exception.Message);
                result = result.AppendLine("Exception.Source: " + exception.Source);
                result = result.AppendLine($"Exception.TargetSite: {exception.TargetSite}");
                result = result.AppendLine("Exception.StackTrace: " + exception.StackTrace);

                if (exception.InnerException != null)
                {
                    result = result.AppendLine("==================================");
                    result = result.AppendLine("InnerException.Message: " + exception.InnerException.Message);
                    result = result.AppendLine("InnerException.Source: " + exception.InnerException.Source);
                    result = result.AppendLine($"InnerException.TargetSite: {exception.InnerException.TargetSite}");
                    result = result.AppendLine("InnerException.StackTrace: " + exception.InnerException.StackTrace);
                }
            }
            catch
            {
                // ignored
            }
            return result.ToString();
        }
    }
}
#endif
