using System;

namespace Stimulsoft.Report.App
{
    /// <summary>
    /// Creates the screens and components of applications through their assembly (Stimulsoft.App);
    /// each answers null when the assembly is absent.
    /// </summary>
    public static class StiAppCreator
    {
        #region Methods
        /// <summary>
        /// Returns a new screen of the report.
        /// </summary>
        public static IStiScreen CreateScreen(StiReport report)
        {
            return StiAppAssembly.CreateInstance<IStiScreen>(report);
        }

        /// <summary>
        /// Returns a new picture of a screen.
        /// </summary>
        public static IStiImageUI CreateImageUI(StiReport report)
        {
            return StiAppAssembly.CreateInstance<IStiImageUI>();
        }
        #endregion
    }
}
