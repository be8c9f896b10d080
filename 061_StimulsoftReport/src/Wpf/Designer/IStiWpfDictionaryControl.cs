namespace Stimulsoft.Report.Wpf.Designer
{
    /// <summary>
    /// The designer's dictionary control: a drag that starts in it (StiWpfDesignerDragDrop.DragDropSender, the
    /// data object of a drop) is told apart from one from the toolbox by this type.
    /// </summary>
    public interface IStiWpfDictionaryControl
    {
    }
}
