/*
 * Lets a property grid edit an indicator element's target format with the shared text-format
 * dialog. EditValue reads the element, or the first one in a multi-selection. It copies the
 * element's current format onto a temporary StiText and opens the dialog on that text. On OK it
 * writes the edited format back and redraws the designer. On any other result it restores a copy
 * taken before the dialog opened. After an accepted edit, every selected element gets its own
 * clone of the new format.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
    public class StiTargetFormatEditor : UITypeEditor
    {
        #region Methods.Editor
        /// <summary>
        /// Returns Modal, which gives the property a dialog button, only when a live instance is
        /// present; otherwise it uses the base style.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if ((context != null) && (context.Instance != null))
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Array array = context.Instance as Array;
            // A multi-selection arrives as an array, and only its first element is read and
            // edited.
            IStiIndicatorElement page = array != null ? array.GetValue(0) as IStiIndicatorElement : context.Instance as IStiIndicatorElement;
            var oldFormat = page?.TargetFormat.Clone() as StiFormatService;

            if (page != null)
            {
                StiDesignerControl designer = page.Report.Designer.DesignerControl as StiDesignerControl;
                // The dialog edits a throwaway StiText, so the element's format changes only if
                // the user accepts.
                StiText selectedText = new StiText();
                selectedText.TextFormat = oldFormat.Clone() as StiFormatService;

                using (StiTextFormatEditorForm editor = new StiTextFormatEditorForm(selectedText, designer))
                {
                    if (designer != null)
                        designer.AddOwnedForm(editor);

                    if (editor.ShowDialog() == DialogResult.OK)
                    {
                        page.TargetFormat = selectedText.TextFormat;

                        if (designer != null)
                        {
                            designer.Refresh();
                            designer.Builder.Redraw();
                        }
                    }
                    else
                    {
                        page.TargetFormat = oldFormat;
                        return value;
                    }
                }

                if (array != null)
                {
                    foreach (IStiIndicatorElement item in array)
                    {
                        item.TargetFormat = page.TargetFormat.Clone() as StiFormatService;
                    }
                }

                return value;
            }
            return null;
        }
        #endregion
    }
}
