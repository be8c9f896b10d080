/*
 * Names five builder element kinds; explicit values 0 to 4 keep each number fixed even if members
 * are reordered.
 */
namespace Stimulsoft.Database;

public enum SQLBuilderElementType
    {
    String = 0,
    Space = 1,
    NewLinePoint = 2,
    AddIndent = 3,
    EndIndent = 4,
    }
