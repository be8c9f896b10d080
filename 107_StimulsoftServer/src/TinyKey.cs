/*
 * Maps full document keys to short keys stored in StiTinyKeys.Table and builds share URLs from
 * them. An existing short key is reused unless a refresh is requested.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class TinyKey
    {
        public static string GetFullKeyFromShortKey(string shortKey)
        {
            return StiTinyKeys.Table.GetFullKeyByTinyKey(shortKey);
        }

        public static string GetOrGenerateShortKeyFromFullKey(string fullKey, StiTinyKeyDocType docType)
        {
            var tinyKey = StiTinyKeys.Table.GetTinyKeyByFullKey(fullKey);
            if (tinyKey != null) return tinyKey;

            return GenerateShortKeyFromFullKey(fullKey, docType);
        }

        /// <summary>
        /// Generates random candidates until one is unused, making three tries at each length,
        /// starting at 5. Tries 1–3 use 5 characters, tries 4–6 use 6, and so on, so repeated
        /// collisions lengthen the key.
        /// </summary>
        private static string GenerateShortKeyFromFullKey(string fullKey, StiTinyKeyDocType docType)
        {
            string shortKey;
            var size = 5;
            var tries = 0;

            do
            {
                tries++;

                shortKey = StiKeyHelper.GenerateShortKey(size);

                if (tries == 3)
                {
                    size++;
                    tries = 0;
                }

            } while (StiTinyKeys.Table.ExistsTinyKey(shortKey));

            StiTinyKeys.Table.Save(new StiTinyKey
            {
                DocType = docType,
                Key = fullKey,
                ShortKey = shortKey
            });

            return shortKey;
        }

        public static string RefreshShortKeyAndGetShareUrl(string fullKey, StiTinyKeyDocType docType)
        {
            // The existing mapping for this full key is deleted before generating, so the full key
            // gets a fresh short key instead of reusing the stored one.
            StiTinyKeys.Table.DeleteByFullKey(fullKey);

            return StiServerUrl.Share(GenerateShortKeyFromFullKey(fullKey, docType));
        }

        public static string GetShareUrl(string fullKey, StiTinyKeyDocType docType)
        {
            return StiServerUrl.Share(GetOrGenerateShortKeyFromFullKey(fullKey, docType));
        }
    }
}
