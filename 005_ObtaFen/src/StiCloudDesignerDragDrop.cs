/*
 * Starts a WPF drag of a new component onto the designer's current page. It copies a template
 * component and can also build a label to go with it. StartDragDrop saves an undo point and clears
 * the selection. It then clones the template, copies data, binding and text fields onto the clone,
 * and sizes and places both on the page. While the blocking DoDragDrop call runs, both objects are
 * exposed through static properties that drop-handling code can read. Afterwards the shared state
 * and component highlighting are cleared, and DragDropComplete is raised.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Visuals;
using Stimulsoft.Report.Wpf.ControlsV2;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;

namespace ObtaFen
{
    internal static class StiCloudDesignerDragDrop
    {
        /// <summary>
        /// Non-null only while DoDragDrop is running; it is set back to null as soon as the call
        /// returns.
        /// </summary>
        public static StiComponent DraggingComponent { get; private set; }

        /// <summary>
        /// Stays null when StartDragDrop receives a null textForLabel.
        /// </summary>
        public static StiComponent DraggingLabelComponent { get; private set; }

        public static bool ActivateDragDrop { get; private set; }

        public static StiTreeViewItem DragDropNode { get; private set; }

        /// <summary>
        /// This class never reads or writes this flag; code in the same assembly sets it.
        /// </summary>
        internal static bool DragDropDataBand { get; set; }

        public static string DragText { get; private set; }

        public static bool IsActive { get; private set; }

        /// <summary>
        /// Raised with a null sender and null arguments after every drag that gets past the
        /// component-moving check.
        /// </summary>
        public static event EventHandler DragDropComplete;

        /// <summary>
        /// Returns the effect reported by DoDragDrop, or None if components are already being
        /// moved. A null textForLabel means no label is made, and a null or empty
        /// textForTextComponent leaves the clone's text as it is.
        /// </summary>
        public static DragDropEffects StartDragDrop(StiDesignerControl designer, StiComponent componentForCreate,
            UIElement dragDropSender, StiTreeViewItem dragDropNode, string textForTextComponent,
            string textForLabel)
        {
            // This exits before anything else happens, so no undo point is saved and no state
            // changes.
            if (designer.Report.Info.IsComponentsMoving)
                return DragDropEffects.None;

            // The undo point is saved before the page is changed, so the whole drop can be undone
            // as one step.
            designer.UndoRedoSave($"DragDrop {componentForCreate.LocalizedName}", true);
            designer.Report.GetCurrentPage().ResetSelection();
            designer.SelectToolService.Activate();

            StiComponentDesigner.GetComponentDesigner(designer, componentForCreate.GetType(), StiGuiMode.Gui);

            // The clone is what gets dragged, so the caller's template is never placed on a page.
            var component = (StiComponent)componentForCreate.Clone();
            // The clone gets its own copy of the format object, so later edits to it don't change
            // the template's format.
            if (component is StiText && ((StiText)componentForCreate).TextFormat != null)
                ((StiText)component).TextFormat = ((StiText)componentForCreate).TextFormat.Clone() as StiFormatService;

            if (component is StiImage)
            {
                ((StiImage)component).DataColumn = ((StiImage)componentForCreate).DataColumn;
                ((StiImage)component).ImageURL.Value = ((StiImage)componentForCreate).ImageURL.Value;
                if (((StiImage)componentForCreate).ImageData != null)
                {
                    // An image-data expression is created when the clone has none, so the Value
                    // assignment below has something to write into.
                    if (((StiImage)component).ImageData == null)
                        ((StiImage)component).ImageData = new StiImageDataExpression();

                    ((StiImage)component).ImageData.Value = ((StiImage)componentForCreate).ImageData.Value;
                }
            }

            if (component is StiRichText)
            {
                ((StiRichText)component).Text.Value = ((StiRichText)componentForCreate).Text.Value;
                ((StiRichText)component).DataUrl.Value = ((StiRichText)componentForCreate).DataUrl.Value;
            }

            if (component is StiSubReport)
            {
                ((StiSubReport)component).SubReportPageGuid = ((StiSubReport)componentForCreate).SubReportPageGuid;
                ((StiSubReport)component).SubReportUrl = ((StiSubReport)componentForCreate).SubReportUrl;
            }

            if (component is IStiCheckBoxControl)
            {
                ((IStiCheckBoxControl)component).Text = ((IStiCheckBoxControl)componentForCreate).Text;
                ((IStiCheckBoxControl)component).CheckedBinding = ((IStiCheckBoxControl)componentForCreate).CheckedBinding.Replace("{", "").Replace("}", "");
            }

            if (component is StiCheckBox)
            {
                ((StiCheckBox)component).Checked.Value = ((StiCheckBox)componentForCreate).Checked.Value;
            }

            // The template's name is used only when it is non-empty; otherwise the clone keeps its
            // own name.
            if (!string.IsNullOrEmpty(componentForCreate.Name))
                component.Name = componentForCreate.Name;

            component.Select();
            component.Dockable = false;

            StiComponent componentLabel = null;
            if (textForLabel != null)
            {
                // A form page gets a dialog label control from the report's dialogs provider. Any
                // other page gets a plain StiText created through the component designer.
                if (designer.Report.GetCurrentPage() is IStiForm)
                {
                    componentLabel = StiDialogsProvider.GetProvider(designer.Report).CreateLabelControl() as StiComponent;
                    ((IStiLabelControl)componentLabel).Text = textForLabel;
                }
                else
                {
                    componentLabel =
                        StiComponentDesigner.GetComponentDesigner(designer, typeof(StiText), StiGuiMode.Gui)
                            .CreateComponent(typeof(StiText), RectangleD.Empty) as StiText;

                    ((StiText)componentLabel).Text = textForLabel;
                }

                componentLabel.Select();
                componentLabel.Dockable = false;
            }

            // Only the first matching case applies. Text components other than rich text get the
            // text directly, then label controls. Text boxes get an empty text and a
            // brace-stripped binding instead.
            if (!string.IsNullOrEmpty(textForTextComponent))
            {
                if (component is IStiText && !(component is StiRichText))
                    ((IStiText)component).Text = textForTextComponent;

                else if (component is IStiLabelControl)
                    ((IStiLabelControl)component).Text = textForTextComponent;

                else if (component is IStiTextBoxControl)
                {
                    ((IStiTextBoxControl)component).Text = string.Empty;
                    ((IStiTextBoxControl)component).TextBinding = textForTextComponent.Replace("{", "").Replace("}", "");
                }
            }

            // The data source name wins when it is set. Only when it is null is the
            // business-object GUID copied instead.
            if (componentForCreate is StiDataBand)
            {
                if (((StiDataBand)componentForCreate).DataSourceName != null)
                {
                    ((StiDataBand)component).DataSourceName = ((StiDataBand)componentForCreate).DataSourceName;
                }
                else {
                    ((StiDataBand)component).BusinessObjectGuid = ((StiDataBand)componentForCreate).BusinessObjectGuid;
                }
            }

            // The last-used style is applied only when UseLastFormat is on, and never to
            // containers or IStiIgnoryStyle components. The label follows the same rule.
            if (designer.Report.Info.UseLastFormat && !(component is StiContainer) && !(component is IStiIgnoryStyle))
            {
                designer.CurrentStyle.SetStyleToComponent(component);

                if (componentLabel != null)
                    designer.CurrentStyle.SetStyleToComponent(componentLabel);
            }

            var page = designer.Report.GetCurrentPage();
            // The template's default rectangle, in hundredths of an inch, is converted to the
            // page's units. It is then snapped to the page grid when AlignToGrid is on.
            var paintRectangle = designer.Report.GetCurrentPage().Unit.ConvertFromHInches(componentForCreate.DefaultClientRectangle).AlignToGrid(designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);

            component.Page = page;
            component.Parent = (StiContainer)page;
            component.ClientRectangle = paintRectangle;
            component.SetPaintRectangle(paintRectangle);

            DragDropEffects dropEffects;
            // The label starts with the component's rectangle and page so it can be measured in
            // place.
            if (componentLabel != null)
            {
                componentLabel.ClientRectangle = paintRectangle;
                componentLabel.SetPaintRectangle(paintRectangle);
                componentLabel.Page = page;
                // AutoWidth is turned on only long enough to measure the text's natural width. It
                // is then set to false, so the label keeps the fixed width assigned below.
                if (componentLabel is StiText)
                    ((StiText)componentLabel).AutoWidth = true;

                var labelSize = componentLabel.GetActualSize();

                if (componentLabel is StiText)
                    ((StiText)componentLabel).AutoWidth = false;

                // The measured width is aligned using the report's grid size and align-to-grid
                // setting.
                componentLabel.Width = labelSize.Width.AlignToMaxGrid(designer.Report.Info.GridSize, designer.Report.Info.AlignToGrid);

                // A dialog label gets a fixed height of 20, while a StiText keeps the height of
                // the component's rectangle.
                if (componentLabel is IStiLabelControl)
                    componentLabel.Height = 20;
            }

            // The state is published before DoDragDrop because that call blocks until the drop or
            // cancel, and handlers read it during that time.
            ActivateDragDrop = true;
            DraggingComponent = component;
            DraggingLabelComponent = componentLabel;
            DragDropNode = dragDropNode;
            DragText = textForTextComponent;
            IsActive = true;
            dropEffects = DragDrop.DoDragDrop(dragDropSender, component, DragDropEffects.Move);
            // Only the flags, the components and the node are cleared here. DragText keeps the
            // last dragged text.
            IsActive = false;
            ActivateDragDrop = false;
            designer.DragDropStopAnimation();
            DraggingComponent = null;
            DraggingLabelComponent = null;
            DragDropNode = null;

            // If the drag changed any highlighting, every component on the current page that is
            // not hidden is hidden and queued. A repaint happens only when at least one component
            // was queued.
            if (designer.HighlightManipulated)
            {
                designer.HighlightManipulated = false;
                foreach (StiComponent comp in (designer.Report.Pages[designer.Report.CurrentPage].GetComponentsList()))
                {
                    if (comp.HighlightState != StiHighlightState.Hide)
                    {
                        comp.HighlightState = StiHighlightState.Hide;
                        designer.ComponentsToUpdate.Add(comp);
                    }
                }

                if (designer.ComponentsToUpdate.Count > 0)
                {
                    StiVisualUpdater.SimpleHighlightUpdate(designer);
                }
            }

            // The event is raised after cleanup, so subscribers see DraggingComponent as null.
            DragDropComplete?.Invoke(null, null);

            return dropEffects;
        }
    }
}
