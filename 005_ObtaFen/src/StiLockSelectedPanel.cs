/*
 * Names one panel (Properties, Dictionary or ReportTree) or None.
 */
namespace ObtaFen {
    public enum StiLockSelectedPanel
    {
        Properties,
        Dictionary,
        ReportTree,
        None
    }
}
