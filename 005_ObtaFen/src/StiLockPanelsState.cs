/*
 * Four panel lock states, one of which combines Properties and Dictionary.
 */
namespace ObtaFen {
    public enum StiLockPanelsState
    {
        Properties,
        Dictionary,
        ReportTree,
        PropertiesDictionary
    }
}
