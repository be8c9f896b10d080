/*
 * Holds the minimum password length, a writable static field set to six.
 */
namespace Stimulsoft.Server
{
    internal static class StiPasswordOptions
    {
        #region Fields.Const.Internal
        internal static int MinPasswordLength = 6;
        #endregion
    }
}
