/*
 * Finds installed Visual Studio versions by whether their DTE ProgID is registered and detects
 * running instances by process name. It also creates automation objects and temporary projects for
 * ToolBoxCreator. Only VS2005 through VS2011 are ever listed as installed.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using EnvDTE;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using EnvDTE80;
using System.IO;

namespace Stimulsoft.Install
{
	internal class VisualStudioHelper
	{
		public VisualStudioHelper()
		{

		}

        #region Collector
        /// <summary>
        /// The result is in ascending version order and is empty when no version is registered.
        /// </summary>
        internal static IDEVersion[] GetVisualStudioVersions()
        {
            ArrayList installedVersions = new ArrayList();

            if (IsExists(IDEVersion.VS2005))
                installedVersions.Add(IDEVersion.VS2005);

            if (IsExists(IDEVersion.VS2008))
                installedVersions.Add(IDEVersion.VS2008);

            if (IsExists(IDEVersion.VS2010))
                installedVersions.Add(IDEVersion.VS2010);

            if (IsExists(IDEVersion.VS2011))
                installedVersions.Add(IDEVersion.VS2011);

            return installedVersions.ToArray(typeof(IDEVersion)) as IDEVersion[];
        }

        /// <summary>
        /// Only looks the ProgID up, without starting Visual Studio. Passing false makes a missing
        /// ProgID give null instead of an exception.
        /// </summary>
        internal static bool IsExists(IDEVersion version)
        {
            Type t = Type.GetTypeFromProgID(VisualStudioHelper.GetVisualStudioID(version), false);

            return t != null;
        }

        internal static string GetVisualStudioID(IDEVersion version)
        {
            switch (version)
            {
                case IDEVersion.VS2003:
                    return "VisualStudio.DTE.7.1";
                case IDEVersion.VS2005:
                    return "VisualStudio.DTE.8.0";
                case IDEVersion.VS2008:
                    return "VisualStudio.DTE.9.0";
                case IDEVersion.VS2010:
                    return "VisualStudio.DTE.10.0";
                case IDEVersion.VS2011:
                    return "VisualStudio.DTE.11.0";
            }

            // Any version without a case, VS2002 included, falls back to this ProgID.
            return "VisualStudio.DTE.7";
        }

        /// <summary>
        /// Matches the exact process name across all processes on the machine, so a devenv of any
        /// version counts.
        /// </summary>
        internal static bool IsOpen
        {
            get
            {
                Process[] allProcesses = Process.GetProcesses();

                for( int i = 0; i < allProcesses.Length; i++ )
                {
                    if( allProcesses[ i ].ProcessName == "devenv" )
                        return true;
                }

                return false;
            }
        }
        #endregion

        #region ToolBoxInstaller
        /// <summary>
        /// CreateInstance starts a new instance rather than attaching to a running one. The method
        /// returns null for an unknown ProgID or an object that is not a DTE.
        /// </summary>
        internal static EnvDTE.DTE GetEnvDTEObject(string progId)
        {
            Type envDTE = System.Type.GetTypeFromProgID(progId, false);

            if (envDTE != null)
                return System.Activator.CreateInstance(envDTE, true) as EnvDTE.DTE;
            return null;
        }
        #endregion

		internal static bool IsExists()
		{
			return (IsExists(IDEVersion.VS2005)) ||
					(IsExists(IDEVersion.VS2008)) ||
                    (IsExists(IDEVersion.VS2010)) ||
					(IsExists(IDEVersion.VS2011));
		}

		internal static void CreateEmptyWinProject(EnvDTE.DTE application)
		{
            // For example, a temp file tmp1A2B.tmp gives the folder path <temp>\tmp1A2B, and any
            // existing folder of that name is deleted first.
            string tempPath = string.Format("{0}{1}", Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetTempFileName()));

            if (Directory.Exists(tempPath))
                Directory.Delete(tempPath, true);

			// Tries each language in turn and keeps the first non-empty template path. If all four
			// fail, projectName stays null or empty when passed to AddFromTemplate.
			string projectName = CreateWinProject(application, "CSharp"); //CS
			if (string.IsNullOrEmpty(projectName))
				projectName = CreateWinProject(application, "VisualBasic"); //VB
			if (string.IsNullOrEmpty(projectName))
				projectName = CreateWinProject(application, "csharp");
			if (string.IsNullOrEmpty(projectName))
				projectName = CreateWinProject(application, "JSharp"); //J#

			// Creates the project from the template in the temp folder. The false flag adds it to
			// the current solution instead of replacing it.
			application.Solution.AddFromTemplate(projectName, tempPath, "tempsr.cproj", false);
		}

		/// <summary>
		/// Returns the language's template path, or null when the template file is not found. Other
		/// exceptions reach the caller.
		/// </summary>
		private static string CreateWinProject(DTE application, string language)
		{
			string result;
			try
			{
                result = (application.Solution as Solution2).GetProjectTemplate("WindowsApplication.zip", language);
			}
			catch (FileNotFoundException)
			{
				result = null;
			}
			return result;
		}
	}
}
