namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// The repository where the NuGet package will be downloaded to.
    /// </summary>
    public enum StiNuGetDonloderRepository
    {
        /// <summary>
        /// The NuGet Repository folder located on the App Adapter.
        /// </summary>
        Adapters,

        /// <summary>
        /// An application root folder.
        /// </summary>
        CurrentDomain,

        /// <summary>
        /// The NuGet Repository folder located in the project folder (if the app uses a Libs folder).
        /// </summary>
        Libs
    }
}
