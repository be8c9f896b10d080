namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// The optional math formula library (Stimulsoft.Math), which the NuGet downloader fetches by this name.
    /// </summary>
    public static class StiMathHelper
    {
        #region Fields
        public const string AssemblyName = "Stimulsoft.Math";
        #endregion
    }
}
