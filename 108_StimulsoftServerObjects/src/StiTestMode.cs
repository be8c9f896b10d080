/*
 * Process-wide static flag for test mode, false until something sets it.
 */
namespace Stimulsoft.Server.Objects
{
    internal static class StiTestMode
    {
        public static bool IsEnabled { get; set; }
    }
}
