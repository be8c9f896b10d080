using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The exceptions that the server's log writes down, one row each.
    /// </summary>
    internal class StiExceptions : StiTable<StiException>
    {
        static StiExceptions table;
        public static StiExceptions Table => table ?? (table = new StiExceptions());

        public override string Name => "Exceptions";
    }
}
