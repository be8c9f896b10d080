namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// The platform of the application that the publish dialog writes.
    /// </summary>
    public enum StiPlatformType
    {
        AspNetCore,
        NetCore,
        Console,
        ServerSide,
        WinForms,
        Wpf,
        Avalonia,
        Blazor,
        JavaScript,
        Php,
        Python,
        Java
    }
}
