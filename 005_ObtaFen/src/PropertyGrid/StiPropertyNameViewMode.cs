/*
 * Two view modes for property names: Name and NameInBrackets.
 */
namespace ObtaFen.PropertyGrid {
    public enum StiPropertyNameViewMode
    {
        Name,
        NameInBrackets
    }
}
