/*
 * Three set-comparison choices, numbered by declaration order, so All is 0.
 */
namespace Stimulsoft.Database;

public enum SQLCompareWithSet
    {
    All,
    Some,
    Any
    }
