/*
 * Turns a string into a Guid, returning Guid.Empty for null or malformed text instead of throwing.
 */
using System;

namespace Stimulsoft.Report.SL
{
    public sealed class StiGuidHelper
    {
        public static Guid Parse(string value)
        {
            try
            {
                Guid guid = new Guid(value);
                return guid;
            }
            catch
            {
            }
            return Guid.Empty;
        }
    }
}
