/*
 * Builds a fresh report component from a template component, puts it on the current page at the
 * template's default size, and runs a blocking WPF drag with it as the data. While the drag runs,
 * static fields publish the component, an optional caption label, the drag text and the IsActive
 * flag so that drop targets can read them; all of these are reset once DoDragDrop returns. The
 * overloads funnel into the five-argument method. The dictionary overload also records the sender
 * and node and raises DragDropComplete afterwards.
 */
#region Using

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using System;
using System.Windows;

#endregion

namespace Stimulsoft.Report.WpfDesign
{
    public sealed class StiWpfDesignerDragDrop
    {
        #region Class Properties
        /// <summary>
        /// The component being dragged; it is set only between the start and the end of DoDragDrop.
        /// </summary>
        public static StiComponent DraggingComponent = null;
        /// <summary>
        /// The caption label that travels with the dragged component, or null when no label text
        /// was given.
        /// </summary>
        public static StiComponent DraggingLabelComponent = null;
        /// <summary>
        /// Set together with ActivateDragDrop just before DoDragDrop and cleared right after it
        /// returns, even when the drag threw.
        /// </summary>
        public static bool IsActive { get; private set; } = false;
        public static bool ActivateDragDrop = false;
        internal static bool DragDropDataBand = false;
        public static string DragText { get; set; } = null;

        /// <summary>
        /// The element the drag started from (the dictionary control for its items) while a drag runs.
        /// </summary>
        public static UIElement DragDropSender { get; private set; }

        /// <summary>
        /// The dictionary node dragged while a drag from the dictionary runs.
        /// </summary>
        public static Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem DragDropNode { get; private set; }

        /// <summary>
        /// Set by a window that took the dropped item itself, so the designer does not also show it in the properties.
        /// </summary>
        public static bool IgnoreAddSelectedToProperties { get; set; }

        /// <summary>
        /// Occurs when a drag started here ends (dropped or not).
        /// </summary>
        public static event EventHandler DragDropComplete;

        #endregion

        #region Methods
        /// <summary>
        /// Drags the component with no text and no label.
        /// </summary>
        public static DragDropEffects StartDragDrop(StiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender)
        {
            return StartDragDrop(designer, componentForCreate, dragDropSender, string.Empty);
        }

        /// <summary>
        /// Passes a null label text, so no caption label is created.
        /// </summary>
        public static DragDropEffects StartDragDrop(StiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender, string textForTextComponent)
        {
            return StartDragDrop(designer, componentForCreate, dragDropSender, textForTextComponent, null);
        }

        /// <summary>
        /// Starts the drag of a component made from a dictionary node; the sender and the node are known while it runs.
        /// </summary>
        public static DragDropEffects StartDragDrop(StiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender,
            Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem dragDropNode, string textForTextComponent, string textForLabel, StiGuiMode guiMode)
        {
            // Both values are visible to drop handlers only during the nested call; the finally
            // block clears them and raises DragDropComplete with a null sender, even if the call
            // throws.
            DragDropSender = dragDropSender;
            DragDropNode = dragDropNode;
            try
            {
                return StartDragDrop(designer, componentForCreate, dragDropSender, textForTextComponent, textForLabel);
            }
            finally
            {
                DragDropSender = null;
                DragDropNode = null;
                DragDropComplete?.Invoke(null, EventArgs.Empty);
            }
        }

        public static DragDropEffects StartDragDrop(StiWpfDesignerControl designer, StiComponent componentForCreate, UIElement dragDropSender, string textForTextComponent, string textForLabel)
        {
            // Works only while the selected designer tab index is below the page count and no
            // components are moving; otherwise nothing is created and None is returned.
            if ((designer.tabControlDesigner.SelectedIndex < designer.Report.Pages.Count) && !designer.Report.Info.IsComponentsMoving)
            {
                // The undo snapshot is taken before anything changes, so undoing the drop restores
                // the page as it was before the drag.
                designer.UndoRedoSave("DragDrop " + componentForCreate.LocalizedName, true);
                // Clearing the selection first leaves only the new component, and its label,
                // selected.
                designer.Report.GetCurrentPage().ResetSelection();
                designer.SelectTool.Activate();
                // A new instance of the template's runtime type is made through its component
                // designer; the template is never placed on the page, and only its settings are
                // copied. Because both objects share one type, the casts below that test component
                // but cast componentForCreate hold.
                var component = StiComponentDesigner.GetComponentDesigner(designer, componentForCreate.GetType(), StiGuiMode.Wpf).CreateComponent(componentForCreate.GetType(), RectangleD.Empty);
                StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, component));

                // The format is cloned so the new component does not share one format object with
                // the template.
                if (component is StiText && ((StiText)componentForCreate).TextFormat != null)
                    ((StiText)component).TextFormat = ((StiText)componentForCreate).TextFormat.Clone() as Stimulsoft.Report.Components.TextFormats.StiFormatService;

                if (component is StiImage)
                {
                    ((StiImage)component).DataColumn = ((StiImage)componentForCreate).DataColumn;
                    ((StiImage)component).ImageURL.Value = ((StiImage)componentForCreate).ImageURL.Value;

                    if (((StiImage)componentForCreate).ImageData != null)
                    {
                        // A new ImageData expression is created when the fresh component has none,
                        // so the value copy below has a target.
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

                if (component is IStiCheckBoxControl)
                {
                    ((IStiCheckBoxControl)component).Text = ((IStiCheckBoxControl)componentForCreate).Text;
                    ((IStiCheckBoxControl)component).CheckedBinding = ((IStiCheckBoxControl)componentForCreate).CheckedBinding.Replace("{", string.Empty).Replace("}", string.Empty);
                }

                if (component is StiCheckBox)
                    ((StiCheckBox)component).Checked.Value = ((StiCheckBox)componentForCreate).Checked.Value;

                // The template's name is copied only when it is non-empty; otherwise the name
                // given by CreateComponent stays.
                if (!string.IsNullOrEmpty(componentForCreate.Name))
                    ((StiComponent)component).Name = componentForCreate.Name;

                component.Select();
                component.Dockable = false;

                StiComponent componentLabel = null;
                // A caption label is made only for non-null label text. Form pages get a dialog
                // label control; other pages get a component of the configured simple text type.
                if (textForLabel != null)
                {
                    if ((designer.Report.GetCurrentPage() as IStiForm) != null)
                    {
                        componentLabel = StiDialogsProvider.GetProvider(designer.Report).CreateLabelControl() as StiComponent;
                        StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, componentLabel));
                        ((IStiLabelControl)componentLabel).Text = textForLabel;
                    }
                    else
                    {
                        componentLabel = StiComponentDesigner.GetComponentDesigner(designer, StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, StiGuiMode.Wpf).CreateComponent(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, RectangleD.Empty) as StiText;
                        StiOptions.Engine.GlobalEvents.InvokeComponentCreated(designer, new StiComponentCreationEventArgs(designer, componentLabel));
                        ((StiSimpleText)(StiText)componentLabel).Text = textForLabel;
                    }
                    componentLabel.Select();
                    componentLabel.Dockable = false;
                }

                if (!string.IsNullOrEmpty(textForTextComponent))
                {
                    // Text is routed by kind. Text components other than rich text get it as their
                    // text, and label controls get it as their caption. Text box controls get an
                    // empty text and a binding with the braces removed. Any other component, rich
                    // text included, ignores it.
                    if (component is IStiText && !(component is StiRichText))
                    {
                        ((IStiText)component).Text = textForTextComponent;
                    }
                    else if (component is IStiLabelControl)
                    {
                        ((IStiLabelControl)component).Text = textForTextComponent;
                    }
                    else if (component is IStiTextBoxControl)
                    {
                        ((IStiTextBoxControl)component).Text = string.Empty;
                        ((IStiTextBoxControl)component).TextBinding = textForTextComponent.Replace("{", string.Empty).Replace("}", string.Empty);
                    }
                }

                // A data band takes the data source name when the template has one; otherwise it
                // takes the business object GUID.
                if (componentForCreate is StiDataBand)
                {
                    if (((StiDataBand)componentForCreate).DataSourceName != null)
                        ((StiDataBand)component).DataSourceName = ((StiDataBand)componentForCreate).DataSourceName;
                    else
                        ((StiDataBand)component).BusinessObjectGuid = ((StiDataBand)componentForCreate).BusinessObjectGuid;
                }

                // The last used style is applied only when UseLastFormat is on, a current style
                // exists and the component is neither a container nor IStiIgnoryStyle; the label
                // then gets the same style.
                if (designer.Report.Info.UseLastFormat && !(component is StiContainer) && !(component is IStiIgnoryStyle) && designer.CurrentStyle != null)
                {
                    designer.CurrentStyle.SetStyleToComponent(component);
                    if (componentLabel != null) designer.CurrentStyle.SetStyleToComponent(componentLabel);
                }

                var currentPage = designer.Report.GetCurrentPage();
                // The template's DefaultClientRectangle is converted into the page's unit and
                // snapped to the page grid when AlignToGrid is on.
                var rect = designer.Report.GetCurrentPage().Unit.ConvertFromHInches(componentForCreate.DefaultClientRectangle).AlignToGrid(designer.Report.GetCurrentPage().GridSize, designer.Report.Info.AlignToGrid);                
                component.Page = currentPage;
                component.Parent = currentPage;
                component.ClientRectangle = rect;
                component.SetPaintRectangle(rect);

                DragDropEffects result;

                // The label starts with the component's rectangle. Its width is then set from its
                // measured size, aligned with the report grid.
                if (componentLabel != null)
                {
                    componentLabel.ClientRectangle = rect;
                    componentLabel.SetPaintRectangle(rect);
                    componentLabel.Page = currentPage;

                    // AutoWidth is switched on only for the measurement and switched off again, so
                    // the label keeps a fixed width afterwards.
                    if (componentLabel is StiText) ((StiText)componentLabel).AutoWidth = true;
                    var sizeText = componentLabel.GetActualSize();
                    if (componentLabel is StiText) ((StiText)componentLabel).AutoWidth = false;

                    componentLabel.Width = StiAlignValue.AlignToMaxGrid(sizeText.Width, designer.Report.Info.GridSize, designer.Report.Info.AlignToGrid);

                    if (componentLabel is IStiLabelControl)
                    {
                        // Form label controls get a fixed height of 20 instead of the component's
                        // height.
                        componentLabel.Height = 20;
                    }
                }
                                                
                // Published so that drop targets can read the dragged component and label while
                // the drag runs.
                DraggingComponent = component;
                DraggingLabelComponent = componentLabel;

                ActivateDragDrop = true;
                DragText = textForTextComponent;
                IsActive = true;
                result = DragDropEffects.None;
                try
                {
                    // DoDragDrop blocks until the drag ends. If it throws, the error is shown and
                    // the result stays None.
                    result = DragDrop.DoDragDrop(dragDropSender, component, DragDropEffects.Copy);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e, null, false);
                }
                // The state is reset after every drag, whether it dropped, was cancelled or threw,
                // so the next drag starts clean.
                IsActive = false;
                ActivateDragDrop = false;
                designer.DragDropStopAnimation();

                DraggingComponent = null;
                DraggingLabelComponent = null;
                DragText = null;
                return result;
            }

            return DragDropEffects.None;
        }
        
        #endregion
    }
}
