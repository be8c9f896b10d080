/*
 * Selects one of three Db2 catalog variants.
 */
namespace Stimulsoft.Base;

public enum StiDb2Catalog
{
    Luw,
    ZOs,
    IbmI
}
