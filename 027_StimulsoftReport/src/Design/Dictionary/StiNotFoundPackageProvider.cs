/*
 * Shows a modal notice naming a package that could not be found. The dialog is owned by the given
 * form, else by the active form, else centered on screen. Any exception is swallowed.
 */
using System.Windows.Forms;
using Stimulsoft.Base.Exceptions;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiNotFoundPackageProvider : IStiNotFoundProvider
    {
        #region IStiNotFoundProvider
        public void Show(string namePackage)
        {
            // Passes no owner, so the active form is used if there is one.
            Show(namePackage, null);
        }

        public void Show(string namePackage, Form owner)
        {
            // Failures while building or showing the form are ignored, so the caller carries on.
            try
            {
                if (owner == null)
                    owner = Form.ActiveForm;

                using (var form = new StiNotFoundPackageForm(namePackage))
                {
                    if (owner != null)
                        form.Owner = owner;
                    else
                        form.StartPosition = FormStartPosition.CenterScreen;

                    form.ShowDialog();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
