/*
 * Attaches a bitmap name and a type to a class or interface and reads them back by reflection. The
 * static lookups ask for the attribute with inheritance enabled and use the first one found. One
 * returns just the name. The other hands that attribute to the instance GetImage, which loads the
 * bitmap through StiImageUtils.GetImage from the stored Type and BitmapName, passing
 * StiErrorProcessing.Exception.
 */
using System;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class StiDesignerIconAttribute : Attribute
    {
        #region Properties
        public string BitmapName { get; set; }

        public Type Type { get; set; }
        #endregion

        #region Methods
        public static string GetImagePath(Type type)
        {
            var attrs = (StiDesignerIconAttribute[])type.GetCustomAttributes(typeof(StiDesignerIconAttribute), true);

            // When no matching attribute is found, null is returned instead of indexing the empty
            // array.
            if (attrs.Length == 0) return null;

            return attrs[0].BitmapName;
        }

        public static System.Drawing.Bitmap GetImage(Type type)
        {
            var attrs = (StiDesignerIconAttribute[])type.GetCustomAttributes(typeof(StiDesignerIconAttribute), true);

            if (attrs.Length == 0) return null;

            return attrs[0].GetImage();
        }

        public System.Drawing.Bitmap GetImage()
        {
            return StiImageUtils.GetImage(this.Type, this.BitmapName, StiErrorProcessing.Exception);
        }
        #endregion

        public StiDesignerIconAttribute(Type type, string bitmapName)
        {
            this.Type = type;
            this.BitmapName = bitmapName;
        }
    }
}
