/*
 * Opens the page setup form on its background and watermark pages when a page's watermark is
 * edited in the property grid. With a multi-selection, only the first selected page is passed to
 * the form.
 */
#region Using directives

using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Summary description for StiWatermarkEditor.
	/// </summary>
	public class StiWatermarkEditor : UITypeEditor
	{
        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null) return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }
 
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiPage sti_page;
            // When several objects are selected, the instance is an array and only element 0 is
            // used. If that element is not a page, editing ends with the original value.
            if (context.Instance is Array)
            {
                Array arrInstance = context.Instance as Array;
                sti_page = arrInstance.GetValue(0) as StiPage;
            }
            else
                sti_page = context.Instance as StiPage;

            if (sti_page == null)
                return value;

            // The designer is optional: without one the form is still shown, just not owned by the
            // designer.
            IStiDesignerBase designer = null;
            if (sti_page.Report != null && sti_page.Report.Designer != null)
            {
                designer = sti_page.Report.Designer;
            }

            using (StiPageSetupForm formState = new StiPageSetupForm(sti_page, designer, StiPageSetupFormPagesSelection.BackgroundAndWatermark))
            {
                if (designer != null)
                {
                    designer.AddOwnedForm(formState);
                }

                // The form edits the page directly, so on OK the page's current Watermark is
                // returned instead of value.
                if (formState.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    return sti_page.Watermark;
            }

            return value;        
        }

        #endregion    
	}


}
