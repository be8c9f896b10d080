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

        /// <summary>
        /// Gets the resource name of the large picture, or null.
        /// </summary>
        public string LargeBitmapName { get; }

        /// <summary>
        /// Gets the resource names of the pictures for the dark theme, or null.
        /// </summary>
        public string DarkBitmapName { get; }

        public string DarkLargeBitmapName { get; }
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

        /// <summary>
        /// Returns the picture of the category, the dark one for the dark theme when there is one.
        /// </summary>
        public Image GetImage(bool isDark)
        {
            var name = isDark && DarkBitmapName != null ? DarkBitmapName : BitmapName;
            return StiServiceBitmapAttribute.LoadImage(Type, name, true);
        }

        /// <summary>
        /// Returns the large picture of the category (the dark one for the dark theme when there is
        /// one), or null when the category has none.
        /// </summary>
        public Image GetBigImage(bool isDark)
        {
            var name = isDark && DarkLargeBitmapName != null ? DarkLargeBitmapName : LargeBitmapName;
            return name == null ? null : StiServiceBitmapAttribute.LoadImage(Type, name, true);
        }
        #endregion

        #region Constructors
        public StiServiceCategoryBitmapAttribute(Type type, string bitmapName)
        {
            this.Type = type;
            this.BitmapName = bitmapName;
        }

        public StiServiceCategoryBitmapAttribute(Type type, string bitmapName, string darkBitmapName) : this(type, bitmapName, null, darkBitmapName, null)
        {
        }

        public StiServiceCategoryBitmapAttribute(Type type, string bitmapName, string largeBitmapName, string darkBitmapName) : this(type, bitmapName, largeBitmapName, darkBitmapName, null)
        {
        }

        public StiServiceCategoryBitmapAttribute(Type type, string bitmapName, string largeBitmapName, string darkBitmapName, string darkLargeBitmapName) : this(type, bitmapName)
        {
            this.LargeBitmapName = largeBitmapName;
            this.DarkBitmapName = darkBitmapName;
            this.DarkLargeBitmapName = darkLargeBitmapName;
        }
        #endregion
    }
}
