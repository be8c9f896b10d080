/*
 * Sort order choice: ascending, descending, or none.
 */
namespace ObtaFen {
    public enum StiDictionarySortOrder
    {
        Asc,
        Desc,
        None
    }
}
