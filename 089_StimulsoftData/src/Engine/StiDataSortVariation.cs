namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The sort by variation: a user sort whose key is this ident orders the entries of an element
    /// by the ratio of their values to their targets instead of by a column.
    /// </summary>
    public static class StiDataSortVariation
    {
        #region Consts
        public const string Ident = "Variation";
        #endregion
    }
}
