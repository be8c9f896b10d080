using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The version of the program and the date it was made (the same as the setup's StiVersion).
    /// </summary>
    public static class StiVersion
    {
        #region Const
        /// <summary>
        /// Four-part version, used in assembly-qualified type names.
        /// </summary>
        public const string Version = "2025.2.3.0";
        public const string VersionInfo = "Version=" + Version + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a";
        #endregion

        #region Properties
        /// <summary>
        /// Gets the four-part version as text.
        /// </summary>
        public static string VersionStr => Version;

        /// <summary>
        /// Gets the date the version was made.
        /// </summary>
        public static DateTime Created { get; } = new DateTime(2025, 4, 18);
        #endregion
    }
}
