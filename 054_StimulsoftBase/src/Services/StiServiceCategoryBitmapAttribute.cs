using System;
using System.Drawing;

namespace Stimulsoft.Base.Services
{
    /// <summary>
    /// Names the picture of the category of a service: a resource in the assembly of the given
    /// type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StiServiceCategoryBitmapAttribute : Attribute
    {
        #region Properties
        public Type Type { get; }

        public string BitmapName { get; }
        #endregion

        #region Methods
        public static string GetImagePath(Type serviceType)
        {
            var attr = (StiServiceCategoryBitmapAttribute)GetCustomAttribute(serviceType, typeof(StiServiceCategoryBitmapAttribute), true);
            return attr?.BitmapName;
        }

        /// <summary>
        /// Returns the category picture of the service type; a blank 16 x 16 picture when its
        /// resource is not in the assembly.
        /// </summary>
        public static Image GetImage(Type serviceType)
        {
            var attr = (StiServiceCategoryBitmapAttribute)GetCustomAttribute(serviceType, typeof(StiServiceCategoryBitmapAttribute), true);
            return StiServiceBitmapAttribute.LoadImage(attr?.Type, attr?.BitmapName, true);
        }
        #endregion

        #region Constructors
        public StiServiceCategoryBitmapAttribute(Type type, string bitmapName)
        {
            this.Type = type;
            this.BitmapName = bitmapName;
        }
        #endregion
    }
}
