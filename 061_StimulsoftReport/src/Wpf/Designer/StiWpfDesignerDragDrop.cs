/*
 * Runs a designer drag that creates a new report component, and optionally a label, from a
 * template component and publishes them through static properties while WPF's DoDragDrop runs. The
 * shorter StartDragDrop overloads funnel into the seven-argument one. That method saves an undo
 * point, copies template-specific settings onto a freshly created component, and sizes and places
 * it on the current page. It then sets the static state read by StiDragDropColumnHelper and drop
 * targets. When DoDragDrop returns or throws, the state is reset and DragDropComplete is raised.
 * Because the state is static, it describes one drag at a time.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using System;
using System.Windows;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;

namespace Stimulsoft.Report.Wpf.Designer
{
    public sealed class StiWpfDesignerDragDrop
    {
        #region Properties
        /// <summary>
        /// StartDragDrop sets this just before DoDragDrop and sets it to null afterwards; the
        /// public setter lets other code assign it too.
        /// </summary>
        public static StiComponent DraggingComponent { get; set; }

        /// <summary>
        /// Stays null when StartDragDrop was given no label text.
        /// </summary>
        public static StiComponent DraggingLabelComponent { get; set; }

        public static bool ActivateDragDrop { get; set; }

        public static bool IgnoreAddSelectedToProperties { get; set; }

        internal static bool DragDropDataBand { get; set; }

        /// <summary>
        /// Non-null only while DoDragDrop is running inside StartDragDrop.
        /// </summary>
        public static UIElement DragDropSender { get; private set; }

        public static bool IsActive { get; private set; }

        public static string DragText { get; set; }

        public static StiTreeViewItem DragDropNode { get; private set; }
        #endregion


        #region Events        
        /// <summary>
        /// Raised with null sender and arguments after every drag that passes the opening guard,
        /// including one whose DoDragDrop threw.
        /// </summary>
        public static event EventHandler DragDropComplete;
        #endregion


        #region Methods
        public static DragDropEffects StartDragDrop(
            IStiWpfDesignerControl designer, 
            StiComponent componentForCreate, 
            UIElement dragDropSender,
            StiGuiMode guiMode)
        {
            // An empty text skips the text-assignment step below, because that step tests
            // IsNullOrEmpty.
            return StartDragDrop(designer, componentForCreate, dragDropSender, string.Empty, guiMode);
        }

        public static DragDropEffects StartDragDrop(
            IStiWpfDesignerControl designer, 
            StiComponent componentForCreate, 
            UIElement dragDropSender,
            string textForTextComponent,
            StiGuiMode guiMode)
        {
            // A null label text means no label is created.
            return StartDragDrop(designer, componentForCreate, dragDropSender, null, textForTextComponent, null, guiMode);
        }

        public static DragDropEffects StartDragDrop(
            IStiWpfDesignerControl designer, 
            StiComponent componentForCreate, 
            UIElement dragDropSender,
            StiTreeViewItem dragDropNode,
            string textForTextComponent,
            string textForLabel,
            StiGuiMode guiMode)
        {
            // Without a selected tab page, or while components are moving, returns None before
            // saving undo state or touching the static properties.
            if (!designer.IsTabPageSelected() || designer.Report.Info.IsComponentsMoving) return DragDropEffects.None;

            #region DragDrop
            // The undo point is saved before the page selection or any component changes, so the
            // whole drop undoes as one step.
            designer.UndoRedoSave($"DragDrop {componentForCreate.LocalizedName}", true);
            designer.Report.GetCurrentPage().ResetSelection();
            designer.ActivateSelectTool();
            // The new component is built from the template's type, not cloned; only the properties
            // copied below carry over, and everything else comes from the component designer's
            // defaults.
            var componentDesigner = StiComponentDesigner.GetComponentDesigner(designer, componentForCreate.GetType(), guiMode);
            var component = componentDesigner.CreateComponent(componentForCreate.GetType(), RectangleD.Empty);
            StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, component));

            // Shape type and text format are cloned rather than assigned, so the new component
            // does not hold the template's instances.
            if (componentForCreate is StiShape) ((StiShape)component).ShapeType = (StiShapeTypeService)((StiShape)componentForCreate).ShapeType.Clone();
            if (component is StiText && ((StiText)componentForCreate).TextFormat != null) ((StiText)component).TextFormat = ((StiText)componentForCreate).TextFormat.Clone() as StiFormatService;
            if (component is StiImage)
            {
                ((StiImage)component).DataColumn = ((StiImage)componentForCreate).DataColumn;
                ((StiImage)component).ImageURL.Value = ((StiImage)componentForCreate).ImageURL.Value;
                if (((StiImage)componentForCreate).ImageData != null)
                {
                    // An ImageData expression is created when the new image lacks one, so its
                    // Value can be copied.
                    if (((StiImage)component).ImageData == null) ((StiImage)component).ImageData = new StiImageDataExpression();

                    ((StiImage)component).ImageData.Value = ((StiImage)componentForCreate).ImageData.Value;
                }
            }

            if (component is StiRichText)
            {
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

            // The template's name is used only when non-empty; otherwise the name from
            // CreateComponent stays.
            if (!string.IsNullOrEmpty(componentForCreate.Name)) component.Name = componentForCreate.Name;

            component.Select();
            component.Dockable = false;

            #region Create label
            StiComponent label = null;
            if (textForLabel != null)
            {
                // Dialog form pages get a label control from the dialogs provider; other pages get
                // a plain text component.
                if (designer.Report.GetCurrentPage() is IStiForm)
                {
                    label = StiDialogsProvider.GetProvider(designer.Report).CreateLabelControl() as StiComponent;
                    StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, label));
                    ((IStiLabelControl)label).Text = textForLabel;
                }
                else
                {
                    componentDesigner = StiComponentDesigner.GetComponentDesigner(designer, StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, guiMode);
                    label = componentDesigner.CreateComponent(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, RectangleD.Empty) as StiText;
                    StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, label));
                    ((StiText)label).Text = textForLabel;
                }

                label.Select();
                label.Dockable = false;
            }
            #endregion

            #region TextBox
            if (!string.IsNullOrEmpty(textForTextComponent))
            {
                // Rich text is excluded from direct text assignment. Text box controls get empty
                // text plus a binding with every brace removed.
                if ((component is IStiText) && !(component is StiRichText)) ((IStiText)component).Text = textForTextComponent;
                else if (component is IStiLabelControl) ((IStiLabelControl)component).Text = textForTextComponent;
                else if (component is IStiTextBoxControl)
                {
                    ((IStiTextBoxControl)component).Text = string.Empty;
                    ((IStiTextBoxControl)component).TextBinding = textForTextComponent.Replace("{", "").Replace("}", "");
                }
            }
            #endregion

            #region DataBand
            if (componentForCreate is StiDataBand)
            {
                // A non-null DataSourceName wins; otherwise the business object GUID is copied
                // instead.
                if (((StiDataBand)componentForCreate).DataSourceName != null) ((StiDataBand)component).DataSourceName = ((StiDataBand)componentForCreate).DataSourceName;
                else ((StiDataBand)component).BusinessObjectGuid = ((StiDataBand)componentForCreate).BusinessObjectGuid;
            }
            #endregion

            #region Set Last Format 
            // The last-used style is applied only when the option is on, a current style exists,
            // and the component is neither a container nor IStiIgnoryStyle; the label then gets
            // the same style.
            if (designer.Report.Info.UseLastFormat && !(component is StiContainer) && !(component is IStiIgnoryStyle) && (designer.GetCurrentStyle() != null))
            {
                designer.GetCurrentStyle().SetStyleToComponent(component);
                if (label != null) designer.GetCurrentStyle().SetStyleToComponent(label);
            }
            #endregion

            var page = designer.Report.GetCurrentPage();
            // The template's default rectangle, in hundredths of an inch, is converted to page
            // units and grid-aligned; the label starts with the same rectangle.
            var rect = designer.Report.GetCurrentPage().Unit.ConvertFromHInches(componentForCreate.DefaultClientRectangle)
                .AlignToGrid(designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);

            component.Page = page;
            component.Parent = page;
            component.ClientRectangle = rect;
            component.SetPaintRectangle(rect);

            if (label != null)
            {
                label.ClientRectangle = rect;
                label.SetPaintRectangle(rect);
                label.Page = page;
                // AutoWidth is switched on only to measure the label's text, then off again so the
                // width stays fixed at the grid-aligned measured value. Label controls also get a
                // fixed height of 20.
                if (label is StiText) ((StiText)label).AutoWidth = true;
                var size = label.GetActualSize();
                if (label is StiText) ((StiText)label).AutoWidth = false;
                label.Width = StiAlignValue.AlignToMaxGrid(size.Width, designer.Report.Info.GridSize, designer.Report.Info.AlignToGrid);
                if (label is IStiLabelControl) label.Height = 20;
            }
            #endregion

            // State is published before DoDragDrop, so drop targets queried during the drag can
            // see the new component and label.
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
                // DoDragDrop blocks until the drop or cancel, carrying the component as data and
                // allowing only Move.
                result = System.Windows.DragDrop.DoDragDrop(dragDropSender, component, DragDropEffects.Move);
            }
            catch (Exception ex)
            {
                // The exception is shown rather than rethrown, so result stays None and the
                // cleanup below still runs.
                StiWpfExceptionProvider.Show(ex, null, false);
            }
            DragDropSender = null;

            // Cleanup runs after every drag, successful or not, so later helper calls see no
            // dragged component.
            IsActive = false;
            ActivateDragDrop = false;
            designer.DragDropStopAnimation();

            DraggingComponent = null;
            DraggingLabelComponent = null;
            DragDropNode = null;
            DragText = null;

            DragDropComplete?.Invoke(null, null);

            return result;
        }        
        #endregion
    }
}
