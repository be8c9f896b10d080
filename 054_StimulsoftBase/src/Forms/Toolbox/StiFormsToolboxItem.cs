/*
 * Wraps an arbitrary object and reaches its Key and DesignerImage properties and its parameterless
 * CreateNewElement method through reflection, so callers need no compile-time type for it.
 */
using Stimulsoft.Base.Localization;
using System.Drawing;

namespace Stimulsoft.Base.Forms.Toolbox
{
    public class StiFormsToolboxItem
    {
        private object baseObject;

        public string Key()
        {
            var type = baseObject.GetType();
            // The wrapped object must expose a public Key property with a non-null value;
            // otherwise this method throws.
            var property = type.GetProperty("Key");
            return property.GetValue(baseObject).ToString();
        }

        public Bitmap Image()
        {
            var type = baseObject.GetType();
            var property = type.GetProperty("DesignerImage");
            // A value that is not a Bitmap gives null rather than an exception.
            return property.GetValue(baseObject) as Bitmap;
        }

        public object CreateNewElement()
        {
            var type = baseObject.GetType();
            var method = type.GetMethod("CreateNewElement");
            return method.Invoke(baseObject, null);
        }


        public StiFormsToolboxItem(object baseObject)
        {
            this.baseObject = baseObject;
        }
    }
}
