namespace Stimulsoft.Server
{
    /// <summary>
    /// The names of the things a command addresses, as its notices name them ("Item", "Item.Version", "Form").
    /// </summary>
    internal static class StiItemScopes
    {
        #region Consts
        public const string Item = "Item";

        public const string Version = "Version";

        public const string Form = "Form";
        #endregion
    }
}
