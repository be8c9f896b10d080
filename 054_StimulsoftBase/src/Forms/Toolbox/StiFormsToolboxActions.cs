using System.Windows.Forms;

namespace Stimulsoft.Base.Forms.Toolbox
{
    /// <summary>
    /// What the designers' toolboxes do with the items of the forms toolbox (StiFormsToolboxItem).
    /// </summary>
    public static class StiFormsToolboxActions
    {
        /// <summary>
        /// Starts a drag of the new element from the active window; the place it is dropped on takes it from the
        /// drag's data by the element's type.
        /// </summary>
        public static DragDropEffects DoDrag(object element)
        {
            var source = Form.ActiveForm;
            if (element == null || source == null) return DragDropEffects.None;

            return source.DoDragDrop(new DataObject(element), DragDropEffects.Copy | DragDropEffects.Move);
        }
    }
}
