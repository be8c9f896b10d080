/*
 * Defines four named condition-format settings with explicit values 0 through 3.
 */
namespace Stimulsoft.Database;

public enum SQLBuilderConditionFormatNL
    {
    None            = 0,
    TopmostOr       = 1,
    TopmostLogical  = 2,
    AllLogical      = 3
    }
