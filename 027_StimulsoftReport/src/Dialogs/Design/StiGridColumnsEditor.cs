/*
 * Property-grid editor for a grid control's columns that opens StiGridColumnsForm modally on the
 * grid being edited. The form changes the grid's column collection in place.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System;


namespace Stimulsoft.Report.Dialogs.Design
{
    public class StiGridColumnsEditor : UITypeEditor
    {
        #region Events
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }

            return UITypeEditorEditStyle.Modal;
        }
        #endregion

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
            {
                return null;
            }

            StiGridControl gridControl = context.Instance as StiGridControl;

            using (StiGridColumnsForm fm = new StiGridColumnsForm(gridControl))
            {
                fm.ShowDialog();
                // The dialog result is ignored, because edits already live in this collection
                // whichever way the form was closed.
                return gridControl.Columns;
            }
        }

    }
}
