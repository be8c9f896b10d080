namespace System.Collections
{
    /// <summary>
    /// The SL code's hash table (Silverlight has no Hashtable): keys to values, the indexer giving null for a key
    /// that it does not hold.
    /// </summary>
    public class StiHashtable : Hashtable
    {
    }
}
