/*
 * Holds fixed name strings as compile-time constants, visible only within this assembly.
 */
#region Using


#endregion

namespace Stimulsoft.Base
{
    internal class StiPublicName
    {
        public const string Company = "Stimulsoft";

        public const string Product = "Stimulsoft Reports";

        public const string Trademark = "Stimulsoft";
    }
}
