/*
 * Runs as an MSBuild task that chooses a license key for the build, installs it into the static
 * StiLicense state, can write the effective key to an output file, and logs an error when no key
 * is installed and the trial has expired. Execute hooks assembly resolution so the embedded base
 * library can load. ProcessLicense then takes a key from the task properties or the project
 * folder, falls back to machine-wide license files, writes the output file and runs the trial
 * check, in that order. StiLicense.Key is process-wide state, so every run clears it first.
 */
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Stimulsoft.Licensing.Build
{
    /// <summary>
    /// MSBuild task that installs Stimulsoft license information into the process and can check whether the build should stop
    /// because of an expired trial. Problems are reported as warnings/errors via the task log.
    /// </summary>
    public sealed class StiLicenseBuildTask : Task
    {
        /// <summary>
        /// Code attached to the trial reminder warning.
        /// </summary>
        private const string WarningCode = "STILIC01";
        /// <summary>
        /// Code attached to the expired-trial error, which makes Execute return false.
        /// </summary>
        private const string ErrorCode = "STILIC02";
        private const string DefaultPurchaseUrl = "https://www.store.example/en/online-store";
        private const string BaseAssemblyName = "Stimulsoft.Base";
        private const string BaseResourceName = "Stimulsoft.Base.dll";

        #region Properties

        public string LicenseKey { get; set; }

        public string LicenseFile { get; set; }

        public string ProjectDirectory { get; set; }

        public string LicenseOutputFile { get; set; }

        public bool TrialCheck { get; set; }

        [Output]
        public string ResolvedLicenseFile { get; set; }

        #endregion

        /// <summary>
        /// The StiLicense code sits in a separate method, so its types are resolved when that
        /// method is first compiled, after the handler is attached.
        /// </summary>
        public override bool Execute()
        {
            // StiLicense and StiTrialState below come from the Stimulsoft.Base.dll embedded in this task's assembly,
            // which is supplied through the AssemblyResolve event while the task runs.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEmbeddedAssembly;
            try
            {
                return ProcessLicense();
            }
            finally
            {
                // Detaching in finally keeps the handler off the shared AppDomain for later tasks
                // and stops it being added twice on the next run.
                AppDomain.CurrentDomain.AssemblyResolve -= ResolveEmbeddedAssembly;
            }
        }

        private bool ProcessLicense()
        {
            try
            {
                // Always start from a clean baseline so a license is not shared between projects by state left from an
                // earlier project in a long-running MSBuild worker node.
                StiLicense.Key = null;

                string key = ResolveKey();
                if (!string.IsNullOrWhiteSpace(key))
                {
                    try
                    {
                        // An exception from the setter is ignored, and processing continues with
                        // whatever key StiLicense then holds.
                        StiLicense.Key = key;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // No explicit key provided - use the license installed on this machine, if any.
                    TryLoadMachineLicense();
                }

                // This runs before the trial check, so the output file receives either the
                // installed key or the trial key.
                WriteResolvedLicense();

                // Check the trial only when no license was installed.
                if (TrialCheck && string.IsNullOrEmpty(StiLicense.Key))
                {
                    // Reminder logs a warning and Expired logs an error. Any other phase logs
                    // nothing.
                    var phase = StiTrialState.GetPhase();

                    if (phase == StiTrialPhase.Reminder)
                        Log.LogWarning(null, WarningCode, null, null, 0, 0, 0, 0,
                            "Stimulsoft trial period is ending soon. Provide a valid license before it expires: set the " +
                            "$(StimulsoftLicenseKey) property, set the $(StimulsoftLicenseFile) property, or add a 'stimulsoft.key' file " +
                            "to your project folder (next to the .csproj). Get a license at {0}", DefaultPurchaseUrl);
                    else if (phase == StiTrialPhase.Expired)
                        Log.LogError(null, ErrorCode, null, null, 0, 0, 0, 0,
                            "Stimulsoft trial period has expired. Building with an expired trial is not allowed. Provide a valid license: " +
                            "set the $(StimulsoftLicenseKey) property, set the $(StimulsoftLicenseFile) property, or add a 'stimulsoft.key' file " +
                            "to your project folder (next to the .csproj). Get a license at {0}", DefaultPurchaseUrl);
                }
            }
            catch (Exception ex)
            {
                // Unexpected failures become warnings, so they alone never make the task fail.
                Log.LogWarningFromException(ex);
            }

            // False only when an error was logged, such as the expired-trial error.
            return !Log.HasLoggedErrors;
        }

        /// <summary>
        /// Supplies this tool's embedded Stimulsoft.Base.dll when a Stimulsoft.Base assembly is requested.
        /// </summary>
        private static Assembly ResolveEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            // Only the simple name is compared. A request for any version or culture of the base
            // assembly gets the embedded copy.
            string name = new AssemblyName(args.Name).Name;

            if (!string.Equals(name, BaseAssemblyName, StringComparison.OrdinalIgnoreCase))
                return null;

            using (Stream stream = typeof(StiLicenseBuildTask).Assembly.GetManifestResourceStream(BaseResourceName))
            {
                if (stream == null)
                    return null;

                // Read may return fewer bytes than asked for, so the loop keeps reading. It stops
                // on zero so a short stream cannot make it spin forever.
                var bytes = new byte[stream.Length];
                int offset = 0;
                while (offset < bytes.Length)
                {
                    int read = stream.Read(bytes, offset, bytes.Length - offset);
                    if (read <= 0)
                        break;
                    offset += read;
                }

                return Assembly.Load(bytes);
            }
        }

        private void WriteResolvedLicense()
        {
            if (string.IsNullOrWhiteSpace(LicenseOutputFile))
                return;

            // Falls back to the trial key when no license is installed. If neither exists, no file
            // is written.
            string effectiveKey = StiLicense.Key;
            if (string.IsNullOrEmpty(effectiveKey))
                effectiveKey = StiTrialLicense.Key;
            if (string.IsNullOrEmpty(effectiveKey))
                return;

            try
            {
                string dir = Path.GetDirectoryName(LicenseOutputFile);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);

                // The file is rewritten only when its content differs, so an unchanged key keeps
                // the file's timestamp for incremental builds.
                if (!File.Exists(LicenseOutputFile) || File.ReadAllText(LicenseOutputFile) != effectiveKey)
                    File.WriteAllText(LicenseOutputFile, effectiveKey);

                // Set only after a successful write. If the write fails, the output stays unset.
                ResolvedLicenseFile = LicenseOutputFile;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Priority is LicenseKey, then LicenseFile, then stimulsoft.key and then license.key in
        /// ProjectDirectory. A LicenseFile that does not exist falls through to the project folder.
        /// Null means the machine license is tried.
        /// </summary>
        private string ResolveKey()
        {
            if (!string.IsNullOrWhiteSpace(LicenseKey))
                return LicenseKey.Trim();

            if (!string.IsNullOrWhiteSpace(LicenseFile) && File.Exists(LicenseFile))
                return SafeReadAllText(LicenseFile);

            if (!string.IsNullOrWhiteSpace(ProjectDirectory) && Directory.Exists(ProjectDirectory))
            {
                string[] candidates = { "stimulsoft.key", "license.key" };
                foreach (string candidate in candidates)
                {
                    string path = Path.Combine(ProjectDirectory, candidate);
                    if (File.Exists(path))
                        return SafeReadAllText(path);
                }
            }

            return null;
        }

        private static string SafeReadAllText(string path)
        {
            try
            {
                // A read failure yields null, and ProcessLicense then treats the key as absent.
                return File.ReadAllText(path)?.Trim();
            }
            catch
            {
                return null;
            }
        }

        private static void TryLoadMachineLicense()
        {
            // The license DAT file holds a 7-byte header followed by the UTF-8 key.
            try
            {
                string dataPath = StiLicensePath.GetStimulsoftLicenseKeyInfoDatPath();
                if (File.Exists(dataPath))
                {
                    byte[] bytes = File.ReadAllBytes(dataPath);
                    // The file must be longer than the header. A file of exactly 7 bytes holds no
                    // key and is skipped.
                    if (bytes.Length > 7)
                        StiLicense.Key = Encoding.UTF8.GetString(bytes, 7, bytes.Length - 7).Trim();
                }
            }
            catch
            {
            }

            // The key files are tried only when the DAT file gave no key.
            if (string.IsNullOrEmpty(StiLicense.Key))
            {
                foreach (string path in GetMachineKeyPaths())
                {
                    if (string.IsNullOrEmpty(path) || !File.Exists(path))
                        continue;

                    try
                    {
                        StiLicense.LoadFromFile(path);
                    }
                    catch
                    {
                    }

                    // The loop stops at the first path that installs a key, so the general key
                    // path wins over the app path.
                    if (!string.IsNullOrEmpty(StiLicense.Key))
                        break;
                }
            }
        }

        private static string[] GetMachineKeyPaths()
        {
            try
            {
                // If either path lookup throws, the empty array skips the loop entirely. Null
                // entries are skipped by the caller.
                return new[] { StiLicensePath.GetStimulsoftLicenseKeyPath(), StiLicensePath.GetStimulsoftLicenseKeyAppPath() };
            }
            catch
            {
                return new string[0];
            }
        }
    }
}
