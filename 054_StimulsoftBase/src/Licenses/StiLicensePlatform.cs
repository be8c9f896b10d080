namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// Net is 0, so an unassigned platform value reads as Net.
    /// </summary>
    public enum StiLicensePlatform
    {
        Net = 0,
        Web = 1,

        // The name the WPF viewers pass: they are checked against the .NET products, as Net.
        WPF = Net
    }
}
