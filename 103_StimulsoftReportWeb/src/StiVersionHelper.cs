namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The version of the web components that the client scripts are told.
    /// </summary>
    public static class StiVersionHelper
    {
        public static string AssemblyVersion => Stimulsoft.Base.StiVersion.Version;

        public static string ProductVersion => Stimulsoft.Base.StiVersion.Version + " ";
    }
}
