/*
 * Static entry points that turn form JSON into a new StiForm, turn a StiForm back into JSON, or
 * return an empty form.
 */
using Stimulsoft.Form.Items;

namespace Stimulsoft.Form.DesignerInterop
{
    public static class StiFormInteropProvider
    {
        public static StiForm LoadForm(string formJson)
        {
            var form = new StiForm();
            form.LoadFormOnlyFromJsonString(formJson);
            return form;
        }

        public static string SaveFormToString(object formObject)
        {
            // Any object that is not a StiForm, null included, yields null instead of an
            // exception.
            if (!(formObject is StiForm form))
                return null;

            return form.SaveFormOnlyToJsonString();
        }

        public static StiForm GetEmptyForm()
        {
            return StiForm.GetEmpty();
        }
    }
}
