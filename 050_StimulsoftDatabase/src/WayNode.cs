namespace Stimulsoft.Database
{
    /// <summary>
    /// One choice that a parse path made at a branch of the grammar (which alternative, whether an
    /// option or one more repetition was taken). The nodes of a path are chained back to its first
    /// choice; paths that split share the nodes they made before.
    /// </summary>
    public sealed class WayNode
    {
        public readonly int Data;
        public readonly WayNode Prev;

        public WayNode(int data, WayNode prev)
        {
            Data = data;
            Prev = prev;
        }
    }
}
