/*
 * Callback type for handlers that take a sender and LoadCustomerLocalizationEventArgs.
 */
namespace Stimulsoft.Report.WpfDesign
{
    public delegate void LoadCustomerLocalizationEventHandler(object sender, LoadCustomerLocalizationEventArgs e);
}
