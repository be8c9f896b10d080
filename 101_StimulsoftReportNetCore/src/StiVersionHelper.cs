using System;
using System.Reflection;

namespace Stimulsoft.Report.NetCore
{
	/// <summary>
	/// Represents a class that contains information about the current version.
	/// </summary>
	public class StiVersionHelper
	{
		#region Fields

        private static string assemblyVersion;

		#endregion

		#region Methods

        /// <summary>
        /// Gets the current assembly version.
        /// </summary>
        public static string AssemblyVersion
        {
            get
            {
                if (string.IsNullOrEmpty(assemblyVersion))
                {
                    assemblyVersion = Assembly.Load(new AssemblyName(typeof(StiNetCoreHelper).Namespace)).GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
                    if (assemblyVersion.EndsWith(".0")) assemblyVersion = assemblyVersion.Substring(0, assemblyVersion.Length - 2);
                }
                return assemblyVersion;
            }
        }

        /// <summary>
        /// Gets the current version of the Stimulsoft Reports.NetCore in string format.
        /// </summary>
        public static string ReportVersion => $"Stimulsoft Reports {AssemblyVersion}";

        /// <summary>
        /// Gets the program's version (Base's), as the Flash components pass it to their clients.
        /// </summary>
        public static string ProductVersion => Stimulsoft.Base.StiVersion.Version + " ";

		#endregion
	}
}
