/*
 * A name with a count. ToString joins them with a hyphen, so the name Sales with amount 5 gives
 * Sales-5.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiPublicFindResult
    {
        public string Name { get; set; }

        public long Amount { get; set; }

        public override string ToString()
        {
            return string.Format("{0}-{1}", Name, Amount);
        }
    }
}
