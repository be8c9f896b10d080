using System;

namespace Stimulsoft.Base.Exceptions
{
    /// <summary>
    /// Creates the window that tells about a missing package. The window lives in the designer
    /// assembly, so it is found by name; without the designer there is none.
    /// </summary>
    public static class StiNotFoundProviderCreater
    {
        #region Consts
        private const string ProviderTypeName = "Stimulsoft.Report.Design.Dictionary.StiNotFoundPackageProvider, Stimulsoft.Report.Design";
        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the designer assembly is not loaded or cannot be found.
        /// </summary>
        public static IStiNotFoundProvider GetNotFoundProvider()
        {
            try
            {
                var type = Type.GetType(ProviderTypeName, false);
                return type != null ? Activator.CreateInstance(type) as IStiNotFoundProvider : null;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
