/*
 * Two style tool actions: GetStyle and SetStyle.
 */
namespace ObtaFen {
    public enum StiStyleToolAction
    {
        GetStyle,
        SetStyle
    }
}
