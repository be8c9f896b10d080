/*
 * Loads the shared CSS for e-mail templates from an embedded resource on first use and keeps it in
 * a static field for later reads.
 */
using System;
using System.IO;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
    internal static class StiEmailStylesHelper
    {
        #region Fields
        private static object lockOjbect = new object();
        private static string styles;
        #endregion

        #region Properties
        /// <summary>
        /// The lock keeps concurrent first reads from loading the CSS twice. A failed load leaves
        /// styles null, so the next read tries again.
        /// </summary>
        public static string Styles
        {
            get
            {
                lock (lockOjbect)
                {
                    return styles ?? (styles = GetStylesFromAssembly());
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A missing resource gives a null stream, which makes the StreamReader constructor throw.
        /// That failure, like any other, is logged and reaches the caller as NotSupportedException.
        /// </summary>
        private static string GetStylesFromAssembly()
        {
            try
            {
                var assembly = typeof(EmailResourceAccess).Assembly;
                var pathToResource = "Stimulsoft.Server.Resources.EmailTemplates.styles.css";

                using (var stream = assembly.GetManifestResourceStream(pathToResource))
                {
                    using (var reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                StiLog.WriteException(ex);
                throw new NotSupportedException();
            }
        }
        #endregion
    }
}
