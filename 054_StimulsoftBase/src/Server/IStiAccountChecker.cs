namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// The ProductsExpired and GetProductExpiresInfo overloads differ only by the optional outDays
    /// and shotMessage arguments. When the summaries describe outDays, they treat all products as
    /// expiring together after that many days.
    /// </summary>
    public interface IStiAccountChecker
    {
        /// <summary>
        /// Get all expired products.
        /// </summary>
        string ProductsExpired();

        /// <summary>
        /// Get all expired products.
        /// </summary>
        /// <param name="shotMessage">If true then will be returned a short message with expired products.</param>
        string ProductsExpired(bool shotMessage);

        /// <summary>
        /// Get all expired products.
        /// </summary>
        /// <param name="outDays">A time in days after which is considered that all these products will expire at once.</param>
        string ProductsExpired(int outDays);

        /// <summary>
        /// Get all expired products.
        /// </summary>
        /// <param name="outDays">A time in days after which is considered that all these products will expire at once.</param>
        /// <param name="shotMessage">If true then will be returned a short message with expired products.</param>
        string ProductsExpired(int outDays, bool shotMessage);

        /// <summary>
        /// Gets all information about expired products.
        /// </summary>
        /// <param name="longMessage">A full message.</param>
        /// <param name="shotMessage">A short message.</param>
        /// <param name="renewalUrl">A link to product renewal.</param>
        /// <returns>Returns if message was formed in alert.</returns>
        bool GetProductExpiresInfo(out string longMessage, out string shotMessage, out string renewalUrl);

        /// <summary>
        /// Gets all information about expired products.
        /// </summary>
        /// <param name="outDays">A time in days after which is considered that all these products will expire at once.</param>
        /// <param name="longMessage">A full message.</param>
        /// <param name="shotMessage">A short message.</param>
        /// <param name="renewalUrl">A link to product renewal.</param>
        /// <returns>Returns if message was formed in alert.</returns>
        bool GetProductExpiresInfo(int outDays, out string longMessage, out string shotMessage, out string renewalUrl);

        /// <summary>
        /// Takes a notice and returns a bool. What true means is left to the implementation.
        /// </summary>
        bool CheckSessionNotice(StiNotice notice);

        /// <summary>
        /// Here the handle is nullable, unlike in CheckUserActivated, so implementations must
        /// accept null.
        /// </summary>
        bool CheckIsLogin(System.IntPtr? handler = null);

        /// <summary>
        /// The handle is a non-nullable IntPtr, so IntPtr.Zero is the only way to pass no handle.
        /// </summary>
        bool CheckUserActivated(System.IntPtr handler);

        /// <summary>
        /// Parameterless, like CheckProductExpired. Trial expiry and product expiry are separate
        /// results, so either can be true while the other is false.
        /// </summary>
        bool CheckTrialExpired();

        bool CheckProductExpired();
    }
}
