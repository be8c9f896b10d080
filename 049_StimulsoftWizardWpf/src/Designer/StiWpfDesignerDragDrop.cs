/*
 * Starts a designer drag and drop that carries a new report component, and optionally a label for
 * it, onto the current page. StartDragDrop builds the component from a template through its
 * component designer and copies the template's type-specific settings. It then applies the text,
 * style and a grid-aligned default rectangle. Before running the blocking WPF DoDragDrop, it
 * publishes the component and related state in static properties, where other code can read them
 * during the drag. When the drag ends, all of this state is reset, the designer's drag animation
 * stops and DragDropComplete is raised. Because the state is static, it describes a single drag at
 * a time.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Wpf.Designer;
using System;
using System.Windows;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;

namespace Stimulsoft.Wizard.Wpf.Designer
{
    public sealed class StiWpfDesignerDragDrop
    {
        #region Events
        /// <summary>
        /// Raised with a null sender and null arguments after every started drag, whether it was
        /// dropped, cancelled or failed with an exception.
        /// </summary>
        public static event EventHandler DragDropComplete;
        #endregion

        #region Fields
        public static StiComponent DraggingComponent { get; set; }

        public static StiComponent DraggingLabelComponent { get; set; }

        public static bool ActivateDragDrop { get; set; }

        public static bool IgnoreAddSelectedToProperties { get; set; }

        internal static bool DragDropDataBand { get; set; }

        /// <summary>
        /// Holds the drag source only while DoDragDrop runs and is null at all other times.
        /// </summary>
        public static UIElement DragDropSender { get; private set; }

        /// <summary>
        /// True only from just before DoDragDrop until it returns.
        /// </summary>
        public static bool IsActive { get; private set; }

        public static string DragText { get; set; }
        
        public static StiTreeViewItem DragDropNode { get; private set; } = null;
        #endregion

        #region Methods.Static
        /// <summary>
        /// Chains to the fuller overloads with no tree node, no label and no text.
        /// </summary>
        public static DragDropEffects StartDragDrop(IStiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender, StiGuiMode guiMode)
        {
            return StartDragDrop(designer, componentForCreate, dragDropSender, string.Empty, guiMode);
        }

        public static DragDropEffects StartDragDrop(IStiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender, string textForTextComponent, StiGuiMode guiMode)
        {
            return StartDragDrop(designer, componentForCreate, dragDropSender, null, textForTextComponent, null, guiMode);
        }

        public static DragDropEffects StartDragDrop(IStiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender, StiTreeViewItem dragDropNode, 
            string textForTextComponent, string textForLabel, StiGuiMode guiMode)
        {
            // Returns without an undo snapshot or any change when no designer tab page is selected
            // or components are being moved.
            if (!designer.IsTabPageSelected()) return DragDropEffects.None;
            if (designer.Report.Info.IsComponentsMoving) return DragDropEffects.None;

            // The undo snapshot is taken before the page selection is cleared, so the state before
            // the drag can be restored.
            designer.UndoRedoSave($"DragDrop {componentForCreate.LocalizedName}", true);

            if (designer.Report.GetCurrentPage() is StiContainer container)
                container.ResetSelection();

            designer.ActivateSelectTool();

            var componentDesigner       = StiComponentDesigner.GetComponentDesigner(designer, componentForCreate.GetType(), guiMode);
            // The component is created from the template's own type with an empty rectangle, so
            // the as-casts on componentForCreate below succeed whenever the matching check on
            // newComponent does. The real bounds are set later from the template.
            StiComponent newComponent   = componentDesigner.CreateComponent(componentForCreate.GetType(), Base.Drawing.RectangleD.Empty);            
            // The global creation event fires for this component, and for the label below, even if
            // the drag is later cancelled.
            StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, newComponent));

            #region Copy Properties
            // Shape type and text format are cloned, so editing the new component does not change
            // the template.
            if (componentForCreate is StiShape sourceShape)
                (newComponent as StiShape).ShapeType = sourceShape.ShapeType.Clone() as StiShapeTypeService;

            if (newComponent is StiText && (componentForCreate as StiText).TextFormat != null)
                (newComponent as StiText).TextFormat = (componentForCreate as StiText).TextFormat.Clone() as StiFormatService;

            if (newComponent is StiImage)
            {
                (newComponent as StiImage).DataColumn = (componentForCreate as StiImage).DataColumn;                
                (newComponent as StiImage).ImageURL.Value = (componentForCreate as StiImage).ImageURL.Value;

                // The image data expression is created only when the template carries image data
                // and the new component has no expression yet.
                if ((componentForCreate as StiImage).ImageData != null)
                {
                    if ((newComponent as StiImage).ImageData == null)
                        (newComponent as StiImage).ImageData = new StiImageDataExpression();

                    (newComponent as StiImage).ImageData.Value = (componentForCreate as StiImage).ImageData.Value;
                }
            }

            if (newComponent is StiRichText)
               (newComponent as StiRichText).DataUrl.Value = (componentForCreate as StiRichText).DataUrl.Value;
            
            if (newComponent is StiSubReport)
            {
                (newComponent as StiSubReport).SubReportPageGuid = (componentForCreate as StiSubReport).SubReportPageGuid;
                (newComponent as StiSubReport).SubReportUrl = (componentForCreate as StiSubReport).SubReportUrl;
            }

            // Braces are stripped from the binding, so "{Customers.Active}" becomes
            // "Customers.Active".
            if (newComponent is IStiCheckBoxControl)
            {
                (newComponent as IStiCheckBoxControl).Text = (componentForCreate as IStiCheckBoxControl).Text;
                (newComponent as IStiCheckBoxControl).CheckedBinding = (componentForCreate as IStiCheckBoxControl).CheckedBinding.Replace("{", "").Replace("}", "");
            }

            if (newComponent is StiCheckBox)
                (newComponent as StiCheckBox).Checked.Value = (componentForCreate as StiCheckBox).Checked.Value;

            // The template's name replaces the designer-assigned name only when it is set.
            if (!string.IsNullOrEmpty(componentForCreate.Name))
                newComponent.Name = componentForCreate.Name;
            #endregion

            newComponent.Select();
            newComponent.Dockable = false;

            StiComponent textLabelComponent = null;

            if (textForLabel != null)
            {
                #region Dialogs
                // Dialog form pages get a label control; report pages get a component of the
                // configured simple text type.
                if (designer.Report.GetCurrentPage() is IStiForm)
                {
                    textLabelComponent = StiDialogsProvider.GetProvider(designer.Report).CreateLabelControl() as StiComponent;
                    StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, textLabelComponent));

                    (textLabelComponent as IStiLabelControl).Text = textForLabel;
                }
                else
                {
                    var textType = StiOptions.Designer.ComponentsTypes.SimpleComponents.Text;
                    textLabelComponent = StiComponentDesigner.GetComponentDesigner(designer, textType, guiMode).CreateComponent(textType, Base.Drawing.RectangleD.Empty) as StiText;
                    StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, textLabelComponent));

                    (textLabelComponent as StiText).Text = textForLabel;
                }
                #endregion

                textLabelComponent.Select();
                textLabelComponent.Dockable = false;
            }

            if (!string.IsNullOrEmpty(textForTextComponent))
            {
                #region Dialogs
                // Only one branch applies. Text components other than rich text get the raw text,
                // label controls get it as their caption, and text boxes get empty text plus the
                // text as a binding without braces. Other components ignore the text.
                if (newComponent is IStiText && !(newComponent is StiRichText))
                {
                    (newComponent as IStiText).Text = textForTextComponent;
                }
                else if (newComponent is IStiLabelControl)
                {
                    (newComponent as IStiLabelControl).Text = textForTextComponent;
                }
                else if (newComponent is IStiTextBoxControl)
                {
                    (newComponent as IStiTextBoxControl).Text = string.Empty;
                    (newComponent as IStiTextBoxControl).TextBinding = textForTextComponent.Replace("{", "").Replace("}", "");
                }
                #endregion
            }

            // The data band takes the template's data source name, or the template's business
            // object guid when that name is null.
            if (componentForCreate is StiDataBand databand)
            {
                if (databand.DataSourceName != null)
                    (newComponent as StiDataBand).DataSourceName = databand.DataSourceName;
                else 
                    (newComponent as StiDataBand).BusinessObjectGuid = databand.BusinessObjectGuid;
            }

            // The last-used style is applied only when that option is on, a current style exists,
            // and the component is neither a container nor IStiIgnoreStyle. The label is styled
            // only in the same case.
            if (designer.Report.Info.UseLastFormat &&
                !(newComponent is StiContainer) &&
                !(newComponent is IStiIgnoreStyle) &&
                designer.GetCurrentStyle() != null)
            {
                designer.GetCurrentStyle().SetStyleToComponent(newComponent);
                if (textLabelComponent != null)
                    designer.GetCurrentStyle().SetStyleToComponent(textLabelComponent);
            }

            var currentPage = designer.Report.GetCurrentPage();
            // The template's default rectangle is converted into the current page's unit and
            // aligned with the page grid size when grid alignment is on.
            var rect = designer.Report.GetCurrentPage().Unit.ConvertFromHInches(componentForCreate.DefaultClientRectangle).AlignToGrid(designer.Report.GetCurrentPage().GridSize,designer.Report.Info.AlignToGrid);

            // Page and parent are assigned so size and paint calculations resolve against the
            // current page. The component is not added to the page's components here.
            newComponent.Page = currentPage;
            newComponent.Parent = currentPage;
            newComponent.ClientRectangle = rect;
            newComponent.SetPaintRectangle(rect);

            if (textLabelComponent != null)
            {
                // The label starts with the component's rectangle; only its width, and for label
                // controls its height, are recalculated below.
                textLabelComponent.ClientRectangle = rect;
                textLabelComponent.SetPaintRectangle(rect);
                textLabelComponent.Page = currentPage;

                //Calculate width of label
                if (textLabelComponent is StiText)
                    (textLabelComponent as StiText).AutoWidth = true;
                
                var size = textLabelComponent.GetActualSize();

                if (textLabelComponent is StiText)
                    (textLabelComponent as StiText).AutoWidth = false;

                // The measured width is aligned with the report grid size through AlignToMaxGrid
                // when grid alignment is on.
                textLabelComponent.Width = StiAlignValue.AlignToMaxGrid(size.Width, designer.Report.Info.GridSize, designer.Report.Info.AlignToGrid);

                // Label controls get a fixed height of 20 instead of the template's height.
                if (textLabelComponent is IStiLabelControl)
                    textLabelComponent.Height = 20;
            }

            // The state is published before DoDragDrop, so other code can read the component,
            // label, text and source node while the drag runs.
            DraggingComponent = newComponent;
            DraggingLabelComponent = textLabelComponent;
            ActivateDragDrop = true;
            DragText = textForTextComponent;
            DragDropNode = dragDropNode;

            IsActive = true;

            DragDropEffects result = DragDropEffects.None;
            try
            {
                DragDropSender = dragDropSender;
                // DoDragDrop blocks until the drop or the cancel. It carries the new component as
                // data and allows Move only.
                result = DragDrop.DoDragDrop(dragDropSender, newComponent, DragDropEffects.Move);
            }
            catch (Exception exception)
            {
                // An exception is shown to the user, and the result stays None.
                StiWpfExceptionProvider.Show(exception, null, false);
            }
            // This reset runs after both a normal return and a caught exception, so no drag state
            // outlives the call.
            DragDropSender = null;

            IsActive = false;
            ActivateDragDrop = false;
            designer.DragDropStopAnimation();

            DraggingComponent = null;
            DraggingLabelComponent = null;

            DragDropNode = null;
            DragText = null;

            // DragDrop state is fully cleared before listeners run, so handlers see no active
            // drag.
            DragDropComplete?.Invoke(null, null);

            return result;
        }
        #endregion
    }
}
