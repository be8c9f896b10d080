namespace Stimulsoft.Report.Print
{
    /// <summary>
    /// Not Flags; Standard is 0 and therefore the default value.
    /// </summary>
    public enum StiPrintDialogType
    {
        Standard,
        Extended,
        /// <summary>
        /// The WPF print dialog (the WPF print provider shows it for a report rendered for WPF).
        /// </summary>
        WPF
    }

    public delegate void StiPrintPageEventHandler(object sender, StiPrintPageEventArgs e);

    public delegate void StiQueryPageSettingsEventHandler(object sender, StiQueryPageSettingsEventArgs e);
}
