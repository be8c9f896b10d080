/*
 * Declares event-handler delegates for page changes, column reordering, tab drag-drop and
 * selection, tree node drawing, and the can-finish, before-finish and can-next checks. Each one
 * takes the sender and its own Sti event-args type.
 */
namespace Stimulsoft.Controls
{
    public delegate void StiBeforePageChangedHandler(object sender, StiBeforePageChangedEventArgs e);
    public delegate void StiAppsColumnReorderEventHandler(object sender, StiAppsColumnReorderEventArgs e);
    public delegate void StiTabPageDragDropedEventArgsHandler(object sender, StiTabPageDragDropedEventArgs e);
    public delegate void StiSelectedTabPageChangedEventHandler(object sender, StiTabPageChangedEventArgs e);
    public delegate void StiDrawTreeNodeEventHandler(object sender, StiDrawTreeNodeEventArgs e);
    public delegate void StiCanFinishHandler(object sender, StiCanFinishEventArgs e);
    public delegate void StiBeforeFinishHandler(object sender, StiBeforeFinishEventArgs e);
    public delegate void StiCanNextHandler(object sender, StiCanNextEventArgs e);
}
