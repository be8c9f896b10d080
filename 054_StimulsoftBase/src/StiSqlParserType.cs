/*
 * The value kinds a SQL parser tells apart: number, date and string.
 */
namespace Stimulsoft.Base;

public enum StiSqlParserType
{
    Number,
    Date,
    String
}
