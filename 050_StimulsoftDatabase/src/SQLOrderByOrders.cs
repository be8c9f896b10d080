/*
 * Two sort directions; Asc is 0 and so is the default value.
 */
namespace Stimulsoft.Database;

public enum SQLOrderByOrders
    {
    Asc,
    Desc
    }
