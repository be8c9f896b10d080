/*
 * Builds a new report component from a template component, then runs a WPF drag-and-drop with it
 * while exposing the drag state through static properties. The template's type selects a component
 * designer that creates a fresh component. Selected template properties are copied onto it, and an
 * optional caption label is built. Style, a grid-aligned default rectangle and the page are then
 * applied. While DoDragDrop runs, the static properties hold the component, label, text and tree
 * node for drop targets to read. Afterwards they are cleared and DragDropComplete is raised.
 */
using System;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf.Designer;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;

namespace Stimulsoft.Report.WpfDesign.Designer;

/// <summary>
/// Represents the class for the WPF interface of the Designer control.
/// </summary>
public sealed class StiWpfDesignerDragDrop
{
    #region Properties
    /// <summary>
    /// Gets or sets the component selected for the drag and drop operation.
    /// </summary>
    public static StiComponent DraggingComponent { get; set; }

    /// <summary>
    /// Gets or sets the label component associated with the dragging operation.
    /// </summary>
    public static StiComponent DraggingLabelComponent { get; set; }

    /// <summary>
    /// Gets or sets the value that indicates whether activate the drag and drop operation.
    /// </summary>
    public static bool ActivateDragDrop { get; set; }

    /// <summary>
    /// Gets or sets the value that indicates whether ignore the adding component to the 'Properties' window.
    /// </summary>
    public static bool IgnoreAddSelectedToProperties { get; set; }

    /// <summary>
    /// Gets or sets the value that indicates whether a drag and drop operation is related to the data band.
    /// </summary>
    internal static bool DragDropDataBand { get; set; }

    /// <summary>
    /// Gets the source from which the drag and drop operation is started.
    /// </summary>
    public static UIElement DragDropSender { get; private set; }

    /// <summary>
    /// Gets the value which indicates whether the drag operation is started.
    /// </summary>
    public static bool IsActive { get; private set; }

    /// <summary>
    /// Gets or sets the text representing the currently dragged item.
    /// </summary>
    public static string DragText { get; set; }

    /// <summary>
    /// Gets the tree view item associated with the current drag-and-drop operation.
    /// </summary>
    public static StiTreeViewItem DragDropNode { get; private set; }
    #endregion

    #region Events
    /// <summary>
    /// Occurs when drag and drop operation is complete.
    /// </summary>
    public static event EventHandler DragDropComplete;
    #endregion

    #region Methods
    /// <summary>
    /// Starts a drag and drop operation.
    /// </summary>
    public static DragDropEffects StartDragDrop(IStiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender, StiGuiMode guiMode)
    {
        // Passes an empty string as the text, so the text-assignment step is skipped.
        return StartDragDrop(designer, componentForCreate, dragDropSender, string.Empty, guiMode);
    }

    /// <summary>
    /// Starts a drag and drop operation with text for text component.
    /// </summary>
    public static DragDropEffects StartDragDrop(IStiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender, string textForTextComponent, StiGuiMode guiMode)
    {
        // Passes a null node and a null label text, so no label is created on this path.
        return StartDragDrop(designer, componentForCreate, dragDropSender, null, textForTextComponent, null, guiMode);
    }

    /// <summary>
    /// Starts a drag and drop operation with text for text component and a node.
    /// </summary>
    public static DragDropEffects StartDragDrop(
        IStiWpfDesignerControl designer,
        StiComponent componentForCreate,
        UIElement dragDropSender,
        StiTreeViewItem dragDropNode,
        string textForTextComponent,
        string textForLabel,
        StiGuiMode guiMode)
    {
        // When no tab page is selected or components are being moved, the method returns None
        // without saving undo state or touching the selection.
        if (designer.IsTabPageSelected() && !designer.Report.Info.IsComponentsMoving)
        {
            // The undo point is saved before any change to selection or components, so the whole
            // drop can be undone as one step.
            designer.UndoRedoSave($"DragDrop {componentForCreate.LocalizedName}", true);

            ((StiContainer)designer.Report.GetCurrentPage()).ResetSelection();
            designer.ActivateSelectTool();
            // The template supplies only its type and the properties copied below. The component
            // actually dragged is a new instance created by the designer for that type, starting
            // with an empty rectangle.
            var componentDesigner = StiComponentDesigner.GetComponentDesigner((IStiDesignerBase)designer, componentForCreate.GetType(), guiMode);
            var component = componentDesigner.CreateComponent(componentForCreate.GetType(), RectangleD.Empty);
            StiOptions.Engine.GlobalEvents.InvokeComponentCreated(
                designer, new StiComponentCreationEventArgs((IStiDesignerBase)designer, component));

            // The shape type is cloned so the new shape does not share its shape-type object with
            // the template.
            if (componentForCreate is StiShape)
                ((StiShape)component).ShapeType = (StiShapeTypeService)((StiShape)componentForCreate).ShapeType.Clone();

            if (component is StiText && ((StiText)componentForCreate).TextFormat != null)
                ((StiText)component).TextFormat = ((StiText)componentForCreate).TextFormat.Clone() as StiFormatService;

            // ImageData is copied only when the template has one. The new component's ImageData is
            // created first if it is null, so the Value assignment has a target.
            if (component is StiImage)
            {
                ((StiImage)component).DataColumn = ((StiImage)componentForCreate).DataColumn;
                ((StiImage)component).ImageURL.Value = ((StiImage)componentForCreate).ImageURL.Value;

                if (((StiImage)componentForCreate).ImageData != null)
                {
                    if (((StiImage)component).ImageData == null)
                        ((StiImage)component).ImageData = new StiImageDataExpression();

                    ((StiImage)component).ImageData.Value = ((StiImage)componentForCreate).ImageData.Value;
                }
            }

            if (component is StiRichText)
                ((StiRichText)component).DataUrl.Value = ((StiRichText)componentForCreate).DataUrl.Value;

            if (component is StiSubReport)
            {
                ((StiSubReport)component).SubReportPageGuid = ((StiSubReport)componentForCreate).SubReportPageGuid;
                ((StiSubReport)component).SubReportUrl = ((StiSubReport)componentForCreate).SubReportUrl;
            }

            // Curly braces are stripped from the binding, e.g. "{Customers.Active}" becomes
            // "Customers.Active".
            if (component is IStiCheckBoxControl)
            {
                ((IStiCheckBoxControl)component).Text = ((IStiCheckBoxControl)componentForCreate).Text;
                ((IStiCheckBoxControl)component).CheckedBinding = ((IStiCheckBoxControl)componentForCreate).CheckedBinding.Replace("{", "").Replace("}", "");
            }

            if (component is StiCheckBox)
                ((StiCheckBox)component).Checked.Value = ((StiCheckBox)componentForCreate).Checked.Value;

            // A template name is used only when non-empty; otherwise the name assigned during
            // creation stays.
            if (!string.IsNullOrEmpty(componentForCreate.Name))
                component.Name = componentForCreate.Name;

            component.Select();
            // Both the component and the label are created selected and not docked.
            component.Dockable = false;

            StiComponent label = null;

            // Any non-null text, even an empty string, creates a label.
            if (textForLabel != null)
            {
                // Form pages get a dialog label control from the report's dialogs provider. Other
                // pages get a component of the configured simple text type.
                if (designer.Report.GetCurrentPage() is IStiForm)
                {
                    label = StiDialogsProvider.GetProvider(designer.Report).CreateLabelControl() as StiComponent;
                    StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs((IStiDesignerBase)designer, label));
                    ((IStiLabelControl)label).Text = textForLabel;
                }
                else
                {
                    componentDesigner = StiComponentDesigner.GetComponentDesigner((IStiDesignerBase)designer, StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, guiMode);
                    var txt = componentDesigner.CreateComponent(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, RectangleD.Empty) as StiText;
                    label = txt;
                    StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs((IStiDesignerBase)designer, label));
                    ((StiSimpleText)txt).Text = textForLabel;
                }
                label.Select();
                label.Dockable = false;
            }

            // Rich text is excluded from the plain Text assignment. A text box control gets empty
            // Text and a brace-stripped TextBinding instead, e.g. "{Orders.Id}" becomes
            // "Orders.Id".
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

            if (componentForCreate is StiDataBand)
            {
                // A non-null data source name takes priority; only otherwise is the business
                // object guid copied.
                if (((StiDataBand)componentForCreate).DataSourceName != null)
                    ((StiDataBand)component).DataSourceName = ((StiDataBand)componentForCreate).DataSourceName;
                else
                    ((StiDataBand)component).BusinessObjectGuid = ((StiDataBand)componentForCreate).BusinessObjectGuid;
            }

            // The current style is applied only when UseLastFormat is on, the component is neither
            // a container nor style-ignoring, and a current style exists. The label receives the
            // same style.
            if (designer.Report.Info.UseLastFormat &&
                !(component is StiContainer) &&
                !(component is IStiIgnoreStyle) &&
                designer.GetCurrentStyle() != null)
            {
                designer.GetCurrentStyle().SetStyleToComponent(component);

                if (label != null)
                    designer.GetCurrentStyle().SetStyleToComponent(label);
            }

            var page = designer.Report.GetCurrentPage();

            // DefaultClientRectangle is in hundredths of an inch. It is converted to the page
            // unit, then aligned to the page grid size depending on the report's AlignToGrid
            // setting.
            var rect = designer.Report.GetCurrentPage().Unit.ConvertFromHInches(componentForCreate.DefaultClientRectangle).AlignToGrid(designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);

            component.Page = page;
            // Only the component gets a parent; the label gets the same page and rectangle but no
            // parent.
            component.Parent = page;
            component.ClientRectangle = rect;
            component.SetPaintRectangle(rect);

            if (label != null)
            {
                label.ClientRectangle = rect;
                label.SetPaintRectangle(rect);
                label.Page = page;
                // AutoWidth is turned on only long enough for GetActualSize to measure the
                // caption. Width is then snapped with AlignToMaxGrid, and label controls get a
                // fixed height of 20.
                if (label is StiText)
                    ((StiText)label).AutoWidth = true;

                var size = label.GetActualSize();
                if (label is StiText)
                    ((StiText)label).AutoWidth = false;

                label.Width = StiAlignValue.AlignToMaxGrid(size.Width, designer.Report.Info.GridSize, designer.Report.Info.AlignToGrid);
                if (label is IStiLabelControl)
                    label.Height = 20;
            }

            // These static values stay set for the whole DoDragDrop call so drop targets can read
            // the dragged component, its label, text and source node.
            DraggingComponent = component;
            DraggingLabelComponent = label;
            ActivateDragDrop = true;
            DragText = textForTextComponent;
            DragDropNode = dragDropNode;
            IsActive = true;

            var result = DragDropEffects.None;
            try
            {
                DragDropSender = dragDropSender;
                // The new component itself is the drag data, and only Move is offered. The call
                // returns when the drag ends.
                result = DragDrop.DoDragDrop(dragDropSender, component, DragDropEffects.Move);
            }
            catch (Exception ex)
            {
                // On an exception the error is shown and the result stays None.
                StiWpfExceptionProvider.Show(ex);
            }

            // Cleanup runs after the try/catch, including after an exception, so later drags do
            // not see stale components, node or text. The designer's drag animation is stopped
            // here as well.
            DragDropSender = null;
            IsActive = false;
            ActivateDragDrop = false;
            designer.DragDropStopAnimation();

            DraggingComponent = null;
            DraggingLabelComponent = null;
            DragDropNode = null;
            DragText = null;

            // Subscribers receive null for both sender and arguments.
            DragDropComplete?.Invoke(null, null);

            return result;
        }
        // Returned when the guard at the top fails.
        return DragDropEffects.None;
    }
    #endregion
}
