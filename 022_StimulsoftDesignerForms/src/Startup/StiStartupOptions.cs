namespace Stimulsoft.Designer.Forms.Startup
{
    /// <summary>
    /// How the forms designer starts: the form to open (a file, or "-cloudreport=KEY"), the store template to
    /// open in the start screen, and whether the start screen shows.
    /// </summary>
    internal sealed class StiStartupOptions
    {
        /// <summary>
        /// A start with no arguments: the start screen with a blank form behind it.
        /// </summary>
        internal static StiStartupOptions Default => new StiStartupOptions(null, null, true);

        internal string FileToOpenOnLaunch { get; }

        internal string StoreKeyOfFormToOpenOnLaunch { get; }

        internal bool ShowStartScreen { get; }

        internal StiStartupOptions(string fileToOpenOnLaunch, string storeKeyOfFormToOpenOnLaunch, bool showStartScreen)
        {
            FileToOpenOnLaunch = fileToOpenOnLaunch;
            StoreKeyOfFormToOpenOnLaunch = storeKeyOfFormToOpenOnLaunch;
            ShowStartScreen = showStartScreen;
        }
    }
}
