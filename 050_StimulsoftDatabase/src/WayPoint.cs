namespace Stimulsoft.Database
{
    /// <summary>
    /// One path of the parse being worked out: the index of its next token and the last choice it made.
    /// </summary>
    public sealed class WayPoint
    {
        public int TokenIndex;
        public WayNode Last;

        public void Assign(WayPoint source)
        {
            TokenIndex = source.TokenIndex;
            Last = source.Last;
        }
    }
}
