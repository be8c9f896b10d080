/*
 * Stores email template text as bytes in the "system-email-templates" resource partition,
 * converting between strings and bytes with StiBytesToStringConverter.
 */
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Server
{
    internal class StiEmailTemplates : StiResource
    {
        private static StiEmailTemplates resource;
        public static StiEmailTemplates Resource
        {
            get
            {
                return resource ?? (resource = new StiEmailTemplates());
            }
        }

        public override string PartitionKey
        {
            get
            {
                return "system-email-templates";
            }
        }

        internal string GetString(string key)
        {
            // The key is lowercased before the lookup. A key with nothing stored returns null, and
            // the converter is not called.
            var bytes = Get(key.ToLowerInvariant());
            return bytes == null ? null : StiBytesToStringConverter.ConvertBytesToString(bytes);
        }

        internal void SaveString(string key, string content)
        {
            Save(key, StiBytesToStringConverter.ConvertStringToBytes(content));
        }
    }
}
