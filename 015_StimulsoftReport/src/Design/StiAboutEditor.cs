/*
 * A property editor that opens the about form as a modal dialog when the property is edited.
 */
namespace Stimulsoft.Report.Design
{
    #region Using
    using System;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Drawing.Design;
    using System.ComponentModel;
    #endregion

    internal class StiAboutEditor : UITypeEditor
    {
        #region Fields
        private IWindowsFormsEditorService edSvc;
        #endregion

        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // A modal button is offered only when there is a context with an instance; otherwise
            // the base style applies.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        internal void OnDoubleClick(object sender, EventArgs e)
        {
            this.edSvc.CloseDropDown();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (StiAboutForm form = new StiAboutForm())
            {
                form.ShowDialog();
            }

            // Always returns null, whatever value came in.
            return null;
        }
        #endregion
    }
}
