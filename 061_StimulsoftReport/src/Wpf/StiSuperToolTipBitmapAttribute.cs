using System;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The picture of the super tooltip of a component type: a bitmap embedded in the assembly of Type under
    /// BitmapName, which takes the place of the default tooltip picture.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class StiSuperToolTipBitmapAttribute : Attribute
    {
        public Type Type { get; }

        public string BitmapName { get; }

        /// <summary>
        /// Loads the bitmap; null when the assembly does not hold it.
        /// </summary>
        public System.Drawing.Image GetImage()
        {
            return StiImageUtils.GetImage(Type, BitmapName, StiErrorProcessing.Null);
        }

        public StiSuperToolTipBitmapAttribute(Type type, string bitmapName)
        {
            Type = type;
            BitmapName = bitmapName;
        }
    }
}
