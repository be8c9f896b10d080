/*
 * Handler signature for drag-and-drop from the dictionary, taking
 * StiDragDropFromDictionaryEventArgs.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public delegate void DragDropFromDictionaryEventHandler(object sender, StiDragDropFromDictionaryEventArgs e);

}
