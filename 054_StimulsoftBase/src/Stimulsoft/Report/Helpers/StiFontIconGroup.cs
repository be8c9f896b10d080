namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// No converter is attached, so any numeric use depends on member order; inserting a group
    /// before OtherIcons renumbers it.
    /// </summary>
    public enum StiFontIconGroup
    {
        WebApplicationIcons,
        AccessibilityIcons,
        HandIcons,
        TransportationIcons,
        GenderIcons,
        FileTypeIcons,
        SpinnerIcons,
        FormControlIcons,
        PaymentIcons,
        ChartIcons,
        CurrencyIcons,
        TextEditorIcons,
        DirectionalIcons,
        VideoPlayerIcons,
        BrandIcons,
        MedicalIcons,
        OtherIcons,
        /// <summary>
        /// No group: the icon selection lists the custom or empty icon.
        /// </summary>
        None
    }
}
