/*
 * Two search modes for the property grid: Classic and Extended.
 */
namespace ObtaFen.PropertyGrid {
    public enum StiPropertyGridSearchMode
    {
        Classic,

        Extended
    }
}
