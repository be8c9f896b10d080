namespace Stimulsoft.Base
{
    /// <summary>
    /// Process-wide static slot for the current account, shared by all callers in this assembly.
    /// </summary>
    internal static class StiAccountSettings
    {
        #region Properties
        public static IStiAccount CurrentAccount { get; set; }
        #endregion
    }
}
