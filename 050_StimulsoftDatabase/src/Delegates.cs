/*
 * Delegate signatures for producing and receiving AstNode objects and for diagram and metadata
 * events.
 */
using System.Drawing;

namespace Stimulsoft.Database
{
    public delegate AstNodeBase AstNodeBaseDelegate(BaseSyntaxProvider sp);

    public delegate void AstTraverseProc(AstNodeBase sender);

    public delegate void DiagramObjectAddedEventHandler(UnionSubQuery query, DataSource addedObject);

    /// <summary>
    /// abort is passed by ref, so a handler can return a flag to whoever raised the event.
    /// </summary>
    public delegate void DiagramObjectAddingEventHandler(SQLFromSource fromObject, Point pos, ref bool abort);

    public delegate MetadataBase MetadataBaseDelegate(MetadataBase parent);

    public delegate void MetadataObjectVisibleEventHandler(MetadataContainer Sender, MetadataObject AMetadataObject, bool Visible);
}
