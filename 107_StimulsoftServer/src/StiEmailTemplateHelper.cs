/*
 * Finds the HTML of an e-mail template by trying a copy stored for the workspace first and then
 * the template embedded in the assembly. Stored copies are looked up by a key built from type,
 * culture and workspace key. Embedded ones are found by a resource name built from type and
 * culture; only English, German and Russian are used, and English is the fallback.
 */
using System;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
    public static class StiEmailTemplateHelper
    {
        #region Methods
        internal static string Get(string workspaceKey, StiEmailTemplateType type, string culture)
        {
            var html = GetFromWorkspaceResource(workspaceKey, type, culture);
            if (html != null)
            {
                return html;
            }
            return GetFromAssembly(type, culture);
        }

        private static string GetFromWorkspaceResource(string workspaceKey, StiEmailTemplateType type, string culture)
        {
            // If the key is malformed or does not resolve to a workspace, no stored lookup is
            // made.
            var workspace = Stimulsoft.Base.StiKeyHelper.IsKey(workspaceKey) ? StiWorkspaces.Table.Get(workspaceKey) : null;
            if (workspace == null)
            {
                return null;
            }
            // Lookup errors are logged and treated like a missing template, so Get falls back to
            // the embedded one.
            try
            {
                return StiEmailTemplates.Resource.GetString(GetKey(workspaceKey, type, culture));
            }
            catch (Exception ex)
            {
                StiLog.WriteException(ex);
            }
            return null;
        }

        internal static string GetFromAssembly(StiEmailTemplateType type, string culture)
        {
            // A blank culture becomes "en", and so does any value other than "en", "de" or "ru"
            // after lowercasing. For example, "DE" maps to "de", but "de-DE" maps to "en".
            if (string.IsNullOrWhiteSpace(culture))
            {
                culture = "en";
            }
            culture = culture.ToLowerInvariant();

            if (!new[] { "en", "de", "ru" }.Contains(culture))
            {
                culture = "en";
            }

            try
            {
                var name = GetKey(type, culture);

                var assembly = typeof(EmailResourceAccess).Assembly;

                // With culture "de" the name is
                // "Stimulsoft.Server.Resources.EmailTemplates.<type>-de.html", where <type> is the
                // enum name as written.
                var pathToResource = string.Format("Stimulsoft.Server.Resources.EmailTemplates.{0}.html", name);

                using (var stream = assembly.GetManifestResourceStream(pathToResource))
                {
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                StiLog.WriteException(ex);
            }

            // On any failure, including a missing resource, it retries with English; if the
            // English resource itself fails, null is returned.
            return culture == "en" ? null : GetFromAssembly(type, "en");
        }
        /// <summary>
        /// The whole key is lowercased, workspace key included: culture "RU" with workspace key
        /// "AbC" gives "&lt;type&gt;-ru-abc", with the type name in lower case.
        /// </summary>
        internal static string GetKey(string workspaceKey, StiEmailTemplateType type, string culture)
        {
            culture = string.IsNullOrWhiteSpace(culture) ? "en" : culture;
            return string.Format("{0}-{1}-{2}", type, culture, workspaceKey).ToLowerInvariant();
        }

        /// <summary>
        /// Unlike the workspace key above, this key lowercases only the culture, so the type keeps
        /// the case of its enum name.
        /// </summary>
        private static string GetKey(StiEmailTemplateType type, string culture)
        {
            culture = string.IsNullOrWhiteSpace(culture) ? "en" : culture;
            return string.Format("{0}-{1}", type, culture.ToLowerInvariant());
        }
        #endregion
    }
}
