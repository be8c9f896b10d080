/*
 * Resolves every folder and file the server keeps on disk, all rooted in a Stimulsoft-Server
 * folder under the machine-wide common application data directory. Each nested class holds one
 * relative name and a getter that first asks Root.GetFolder for the base path, so the root is
 * created before any subfolder, and most folder getters create their directory on demand.
 * Resources can instead point at a configured binary storage path. The key and error-file classes
 * work on single files directly in the root. The error files swallow all I/O failures, while the
 * license key methods let them propagate.
 */
namespace Stimulsoft.Server
{
    /// <summary>
    /// Contains paths to various files.
    /// </summary>
    internal static class StiServerFile
    {
        #region Methods

        /// <summary>
        /// Shared by the folder getters to create a directory only when it is missing;
        /// Directory.CreateDirectory also creates any missing parent directories.
        /// </summary>
        private static void CheckDirectory(string directory)
        {
            if (!System.IO.Directory.Exists(directory))
                System.IO.Directory.CreateDirectory(directory);
        }

        #endregion

        #region Static Classes

        internal static class CompiledReports
        {
            #region Fields

            private const string Folder = "Compiled-Reports";

            #endregion

            #region Methods

            internal static string GetFolder()
            {
                // Root.GetFolder runs first on each call, so both the root and this subfolder
                // exist by the time the path is returned.
                string localization = System.IO.Path.Combine(Root.GetFolder(), StiServerFile.CompiledReports.Folder);
                StiServerFile.CheckDirectory(localization);

                return localization;
            }

            #endregion
        }

        internal static class Databases
        {
            #region Fields

            private const string Folder = "Databases";

            #endregion

            #region Methods

            internal static string GetFolder()
            {
                string localization = System.IO.Path.Combine(Root.GetFolder(), StiServerFile.Databases.Folder);
                CheckDirectory(localization);

                return localization;
            }

            /// <summary>
            /// The location of the database file.
            /// </summary>
            internal static string GetSqlCeDatabaseFile()
            {
                // Only the containing folder is created here; the database file itself is neither
                // checked nor created, so the returned path may not exist yet.
                return System.IO.Path.Combine(GetFolder(), "stimulsoft-server.sdf");
            }
            #endregion
        }
        
        internal static class Localizations
        {
            #region Fields

            private const string Folder = "Localizations";

            #endregion

            #region Methods

            internal static string GetFolder()
            {
                string localization = System.IO.Path.Combine(Root.GetFolder(), StiServerFile.Localizations.Folder);
                StiServerFile.CheckDirectory(localization);

                return localization;
            }

            #endregion
        }

        internal static class Logs
        {
            #region Fields

            private const string Folder = "Logs";

            #endregion

            #region Methods

            internal static string GetFolder()
            {
                string localization = System.IO.Path.Combine(Root.GetFolder(), StiServerFile.Logs.Folder);
                StiServerFile.CheckDirectory(localization);

                return localization;
            }

            #endregion
        }

        internal static class Resources
        {
            #region Fields

            private const string Folder = "Resources";

            #endregion

            #region Methods

            /// <summary>
            /// Returns true only when the configured binary storage path is non-blank and already
            /// exists. A null, empty or whitespace value, a missing directory, or any exception
            /// while reading the setting all yield false, which sends GetFolder back to the default
            /// Resources folder.
            /// </summary>
            private static bool IsCustomBinaryStorageFolderExists()
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.BinaryFileStoragePath))
                        return false;
                    
                    return System.IO.Directory.Exists(StiServerConfig.Storage.BinaryFileStoragePath);
                }
                catch
                {
                    return false;
                }
            }

            internal static string GetFolder()
            {
                // A configured path is returned as is and is never created here, because it is
                // only chosen after the existence check succeeds.
                if (IsCustomBinaryStorageFolderExists())
                    return StiServerConfig.Storage.BinaryFileStoragePath;

                string localization = System.IO.Path.Combine(Root.GetFolder(), StiServerFile.Resources.Folder);
                StiServerFile.CheckDirectory(localization);

                return localization;
            }

            /// <summary>
            /// Appends a partition subfolder to whichever Resources base GetFolder picked, so
            /// partitionKey "abc" with the default base gives &lt;root&gt;\Resources\abc. Passing
            /// false for createIfNotExists returns the path without creating the partition folder,
            /// though the base folder is still created.
            /// </summary>
            internal static string GetFolder(string partitionKey, bool createIfNotExists = true)
            {
                string localization = System.IO.Path.Combine(GetFolder(), partitionKey);

                if (createIfNotExists)
                    StiServerFile.CheckDirectory(localization);

                return localization;
            }

            #endregion
        }

        internal static class SoftwareReleases
        {
            #region Fields

            private const string Folder = "Software-Releases";

            /// <summary>
            /// Name of the subfolder inside Software-Releases that GetCurrentFolder returns and
            /// creates on demand.
            /// </summary>
            private const string CurrentFolder = "Current";
            #endregion

            #region Methods

            internal static string GetFolder()
            {
                string localization = System.IO.Path.Combine(Root.GetFolder(), StiServerFile.SoftwareReleases.Folder);
                StiServerFile.CheckDirectory(localization);

                return localization;
            }

            internal static string GetCurrentFolder()
            {
                string localization = System.IO.Path.Combine(GetFolder(), StiServerFile.SoftwareReleases.CurrentFolder);
                StiServerFile.CheckDirectory(localization);

                return localization;
            }

            /// <summary>
            /// Uses the release's Version string directly as the subfolder name, so each version
            /// gets its own folder beside Current under Software-Releases.
            /// </summary>
            internal static string GetSoftwareFolder(Stimulsoft.Server.Objects.StiSoftwareRelease software)
            {
                string localization = System.IO.Path.Combine(GetFolder(), software.Version);
                StiServerFile.CheckDirectory(localization);

                return localization;
            }

            #endregion
        }

        internal static class GuestKey
        {
            #region Fields

            private const string File = "guest.key";

            #endregion

            #region Methods

            internal static string GetFile()
            {
                return System.IO.Path.Combine(Root.GetFolder(), GuestKey.File);
            }

            /// <summary>
            /// The first call generates a key through StiGuestKeyHelper, writes it to guest.key in
            /// the root and returns it. Later calls return the stored file text, so the key stays
            /// the same across restarts until the file is removed. I/O errors are not caught here.
            /// </summary>
            internal static string GetOrCreateGuestKey()
            {
                var file = GetFile();

                if (!System.IO.File.Exists(file))
                {
                    var key = StiGuestKeyHelper.GenerateNewKey();
                    System.IO.File.WriteAllText(file, key);
                    return key;
                }

                return System.IO.File.ReadAllText(file);
            }

            #endregion
        }
        
        /// <summary>
        /// Keeps a single task processor error message in a fixed file in the root; the file exists
        /// only between a WriteError and the next Delete.
        /// </summary>
        internal static class TaskProcessorError
        {
            #region Fields

            private const string File = "task.processor.error";

            #endregion

            #region Methods
            
            internal static string GetFile()
            {
                return System.IO.Path.Combine(Root.GetFolder(), File);
            }

            /// <summary>
            /// Returns the stored text, or null when the file is missing or reading throws, so
            /// callers cannot tell an absent error from an unreadable one.
            /// </summary>
            internal static string GetError()
            {
                try
                {
                    var filePath = GetFile();

                    if (System.IO.File.Exists(filePath))
                        return System.IO.File.ReadAllText(filePath);
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// Removes any previous file before writing the new message. Both steps swallow
            /// exceptions, so reporting an error never throws, and a failed write after a
            /// successful delete leaves no file at all.
            /// </summary>
            internal static void WriteError(string message)
            {
                Delete();

                try
                {
                    System.IO.File.WriteAllText(GetFile(), message);
                }
                catch
                {
                }
            }

            internal static void Delete()
            {
                try
                {
                    var file = GetFile();

                    if (System.IO.File.Exists(file))
                        System.IO.File.Delete(file);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Any exception while checking counts as no error file.
            /// </summary>
            internal static bool Exists()
            {
                try
                {
                    return System.IO.File.Exists(GetFile());
                }
                catch
                {
                    return false;
                }
            }

            #endregion
        }

        /// <summary>
        /// Same read, write, delete and exists behavior as TaskProcessorError, but for the email
        /// processor, with its own file name in the root.
        /// </summary>
        internal static class EmailProcessorError
        {
            #region Fields

            private const string File = "email.processor.error";

            #endregion

            #region Methods

            internal static string GetFile()
            {
                return System.IO.Path.Combine(Root.GetFolder(), File);
            }

            internal static string GetError()
            {
                try
                {
                    var filePath = GetFile();

                    if (System.IO.File.Exists(filePath))
                        return System.IO.File.ReadAllText(filePath);
                }
                catch
                {
                }

                return null;
            }

            internal static void WriteError(string message)
            {
                Delete();

                try
                {
                    System.IO.File.WriteAllText(GetFile(), message);
                }
                catch
                {
                }
            }

            internal static void Delete()
            {
                try
                {
                    var file = GetFile();

                    if (System.IO.File.Exists(file))
                        System.IO.File.Delete(file);
                }
                catch
                {
                }
            }

            internal static bool Exists()
            {
                try
                {
                    return System.IO.File.Exists(GetFile());
                }
                catch
                {
                    return false;
                }
            }

            #endregion
        }
        
        internal static class LicenseKey
        {
            #region Fields

            private const string File = "license.key";

            #endregion

            #region Methods

            internal static string GetFile()
            {
                return System.IO.Path.Combine(Root.GetFolder(), LicenseKey.File);
            }

            /// <summary>
            /// Returns null when license.key is absent; otherwise it wraps the file's raw bytes
            /// without decoding them, the same byte form that SetLicenseKey and
            /// SetLicenseKeyContainer write.
            /// </summary>
            internal static Stimulsoft.Base.Licenses.StiLicenseKeyContainer GetLicenseKeyContainer()
            {
                var file = GetFile();
                if (!System.IO.File.Exists(file))
                    return null;

                return new Stimulsoft.Base.Licenses.StiLicenseKeyContainer()
                {
                    License = System.IO.File.ReadAllBytes(file)
                };
            }

            internal static void SetLicenseKey(Stimulsoft.Base.Licenses.StiLicenseKey licenseKey)
            {
                // The key is stored as its encrypted string form encoded as UTF-8 bytes,
                // overwriting any existing license file.
                string license = licenseKey.EncryptToString();
                byte[] data = System.Text.Encoding.UTF8.GetBytes(license);

                System.IO.File.WriteAllBytes(GetFile(), data);
            }

            internal static void SetLicenseKeyContainer(Stimulsoft.Base.Licenses.StiLicenseKeyContainer container)
            {
                // Writes the container's bytes back verbatim, so a container read by
                // GetLicenseKeyContainer round-trips unchanged.
                System.IO.File.WriteAllBytes(GetFile(), container.License);
            }

            /// <summary>
            /// Unlike the error-file classes, exceptions from the existence check or the deletion
            /// are not caught and reach the caller.
            /// </summary>
            internal static void Delete()
            {
                var file = GetFile();
                if (System.IO.File.Exists(file))
                    System.IO.File.Delete(file);
            }

            #endregion
        }

        internal static class Root
        {
            #region Fields

            private const string Folder = "Stimulsoft-Server";

            #endregion

            #region Methods

            internal static string GetFolder()
            {
                // CommonApplicationData is machine-wide rather than per-user, so every account
                // running the server resolves the same root; the folder is created by the first
                // call that finds it missing.
                string root = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), Folder);
                if (!System.IO.Directory.Exists(root))
                    System.IO.Directory.CreateDirectory(root);

                return root;
            }

            #endregion
        }

        #endregion
    }
}
