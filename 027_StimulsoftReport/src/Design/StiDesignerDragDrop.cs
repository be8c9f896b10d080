using System.Windows.Forms;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The drag of a component onto the page: the toolbox drags a new component of its kind, the
    /// dictionary a text (with its label) that shows a column, a variable or a total. While the
    /// drag runs the page view holds the component (DraggingComponent) and the text dragged
    /// (DragText), which other drop targets of the designer (the element editors) read; the select
    /// tool puts the component into the container where it is dropped (Drop).
    /// </summary>
    public static class StiDesignerDragDrop
    {
        #region Properties
        /// <summary>
        /// The expression of the dragged dictionary item ("{DataSource.Column}"), null when no
        /// such drag runs.
        /// </summary>
        public static string DragText { get; private set; }

        /// <summary>
        /// Set by a drop target that took the dragged item itself, so the selection of the page is
        /// not shown in the property grid after the drag.
        /// </summary>
        public static bool IgnoreAddSelectedToProperties { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// A drag from the toolbox without a component: the drop target takes the kind of the
        /// selected toolbox item.
        /// </summary>
        public static void StartDragDrop(StiDesignerControl designer, Control control)
        {
            StartDragDrop(designer, null, control, null, null);
        }

        /// <summary>
        /// A drag from the toolbox: a copy of its component is dragged, so the toolbox keeps its own.
        /// </summary>
        public static void StartDragDrop(StiDesignerControl designer, StiComponent component, Control control)
        {
            StartDragDrop(designer, component?.Clone() as StiComponent, control, null, null);
        }

        /// <summary>
        /// A drag from the dictionary: the component that shows the item, its expression and, when
        /// the designer creates labels, the text of the label put above it.
        /// </summary>
        public static void StartDragDrop(StiDesignerControl designer, StiComponent component, Control control, string text, string textLabel)
        {
            DragText = text;
            IgnoreAddSelectedToProperties = false;

            // A component made without a size takes its default one (in hundredths of an inch) in the unit of the page.
            var page = designer.Report?.GetCurrentPage();
            if (component != null && page != null && component.ClientRectangle.IsEmpty)
                component.ClientRectangle = page.Unit.ConvertFromHInches(component.DefaultClientRectangle).AlignToGrid(page.GridSize, designer.Report.Info.AlignToGrid);

            // The text of the dictionary shows the item dragged (a rich text keeps its own).
            if (component is IStiText textComponent && !(component is StiRichText) && !string.IsNullOrEmpty(text))
                textComponent.Text = text;

            designer.PageView.DraggingComponent = component;
            designer.PageView.DraggingLabelComponent = null;
            if (component != null && designer.CreateLabel && !string.IsNullOrEmpty(textLabel))
            {
                designer.PageView.DraggingLabelComponent = new StiText(
                    new RectangleD(0, 0, component.Width, component.Height), textLabel);
            }

            try
            {
                // The dictionary drags itself: the drop targets of the element editors take its drags by its type.
                control.DoDragDrop(control is Stimulsoft.Report.Dictionary.Design.StiDictionaryControl ? control : (object)component ?? text ?? string.Empty, DragDropEffects.Copy | DragDropEffects.Move);
                // Under Mono the drop on a window of this program is an X message that can come in after DoDragDrop returns:
                // a round trip to the X server (the pointer's position) brings it in, so its target takes it before the reset.
                _ = Cursor.Position;
                Application.DoEvents();
            }
            finally
            {
                DragText = null;
                designer.PageView.ResetDragging();
            }
        }

        /// <summary>
        /// Puts the dragged component (and its label, above it) at the cursor, each into the container
        /// under it on the current page, names them and selects the component. False when no component is dragged.
        /// </summary>
        public static bool Drop(StiDesignerControl designer)
        {
            var component = designer.PageView.DraggingComponent;
            var page = designer.Report?.GetCurrentPage();
            if (component == null || page == null)
                return false;

            designer.UndoRedoSave(component.LocalizedName);

            var position = designer.PageView.GetCurrentCursorPos();
            component.Left = position.X;
            component.Top = position.Y;
            if (string.IsNullOrEmpty(component.Name))
                component.Name = StiNameCreation.CreateName(designer.Report, StiNameCreation.GenerateName(component));

            page.ResetSelection();
            page.Components.Add(component);
            Tools.StiSelectToolService.PlaceInContainer(component);

            var label = designer.PageView.DraggingLabelComponent;
            if (label != null)
            {
                label.Left = position.X;
                label.Top = position.Y - label.Height;
                label.Name = StiNameCreation.CreateName(designer.Report, StiNameCreation.GenerateName(label));
                page.Components.Add(label);
                Tools.StiSelectToolService.PlaceInContainer(label);
            }

            component.Select();

            if (!IgnoreAddSelectedToProperties)
                designer.InvokeSelectedObjectsChanged();

            designer.Refresh();
            return true;
        }
        #endregion
    }
}
