using System.IO;

namespace Stimulsoft.Base
{
    public static class StiFileUtils
    {
        #region Methods
        /// <summary>
        /// Clears the read-only attribute of the file, if it exists, so that it can be written.
        /// </summary>
        public static void ProcessReadOnly(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;

            var attributes = File.GetAttributes(path);
            if ((attributes & FileAttributes.ReadOnly) != 0)
                File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
        }
        #endregion
    }
}
