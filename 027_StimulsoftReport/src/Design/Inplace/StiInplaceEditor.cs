using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The state of the in-place editors of the designer (the small editors that open beside a component) and
    /// where they open: to the right of the component, or to its left when the screen has no room on the right.
    /// </summary>
    public static class StiInplaceEditor
    {
        #region Properties
        /// <summary>
        /// Gets or sets whether an in-place editor is open; the commands of the designer wait while one is.
        /// </summary>
        public static bool IsEditorActivated { get; set; }

        /// <summary>
        /// The space between a component and the button of its editor, at the scale 1.
        /// </summary>
        public const int ButtonMargin = 4;

        /// <summary>
        /// The size of the button of an editor, at the scale 1.
        /// </summary>
        public const int ButtonSize = 24;
        #endregion

        #region Methods
        /// <summary>
        /// Returns whether the editor of the component opens on its left: the button would not fit on the screen
        /// to its right.
        /// </summary>
        public static bool IsLeftLocation(StiComponent component)
        {
            var designer = component?.Report?.Designer?.DesignerControl as StiDesignerControl;
            if (designer == null) return false;

            var rect = StiConvert.RectangleToScreen(designer, component.ComponentToPage(component.ClientRectangle));
            var screen = Screen.FromControl(designer).WorkingArea;
            return rect.Right + StiScaleUI.XXI(ButtonMargin + ButtonSize) > screen.Right;
        }

        /// <summary>
        /// Returns whether the component has an in-place editor: the elements of dashboards have one.
        /// </summary>
        public static bool IsEditorAllowed(StiComponent component)
        {
            return component is IStiElement;
        }

        /// <summary>
        /// Returns whether the interactions of the element are edited in place.
        /// </summary>
        public static bool IsInteractionEditorAllowed(IStiElement element)
        {
            return element != null;
        }

        /// <summary>
        /// Opens the editor of the interactions of a dashboard element: the designer that the element names, found and run as
        /// the property grid's interaction editor does, made for the designer control (where it finds the element again when
        /// another editor is open).
        /// </summary>
        public static void OnInteractionEditorClick(StiComponent component)
        {
            var designer = StiElementInteractionDesigner.GetDesigner(component.Report.Designer.DesignerControl, component.GetType());
            if (designer == null || !StiRestrictionsHelper.IsAllowChange(component))
                return;

            component.Report.Designer.UndoRedoSave(component.LocalizedName, true);
            designer.OnDoubleClick(component);

            component.Report.IsModified = true;
            component.Report.Designer.Refresh();
        }
        #endregion
    }
}
