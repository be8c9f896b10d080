/*
 * Empty abstract base that groups resource items, such as report templates and snapshots, under
 * StiItem.
 */
namespace Stimulsoft.Server.Objects
{
    public abstract class StiResourceItem : StiItem
    {
    }
}
