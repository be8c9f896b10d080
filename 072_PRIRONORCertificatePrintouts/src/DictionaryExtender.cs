/*
 * Copies every entry of one dictionary into another and does nothing if either is null; a key
 * already present in the target makes Add throw.
 */
using System.Collections.Generic;

namespace PRIRONOR.CertificatePrintouts
{
    public static class DictionaryExtender
    {
        public static void CopyTo<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> target)
        {
            if (source == null || target == null)
            {
                return;
            }
            foreach (var kvp in source)
            {
                target.Add(kvp.Key, kvp.Value);
            }
        }
    }
}
