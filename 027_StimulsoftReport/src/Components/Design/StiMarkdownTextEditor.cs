/*
 * Lets a property grid open the designer's component editor for a StiMarkdown. GetEditStyle asks
 * for a modal editor only when there is a component instance. EditValue records an undo point
 * named after the component, then opens its designer. It returns the incoming value unchanged,
 * also when the instance is not a StiMarkdown or no StiDesignerControl can be found.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Components.Design
{
    public class StiMarkdownTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return context?.Instance != null ? UITypeEditorEditStyle.Modal : base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var markdown = context?.Instance as StiMarkdown;
            var designerControl = markdown?.Report?.Designer?.DesignerControl as StiDesignerControl;
            if (markdown == null || designerControl == null) return value;

            // The undo point is saved before the designer runs, so undo can bring back the state
            // from before the edit.
            designerControl.UndoRedoSave(markdown.LocalizedName, true);
            StiComponentDesigner designer = StiComponentDesigner.GetComponentDesigner(designerControl, markdown.GetType());
            designer?.Design(markdown);

            return value;
        }
    }
}
