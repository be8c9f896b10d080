/*
 * Shows a StiElementLayout in the designer as a localized "(Layout)" label with no expandable
 * sub-properties, and lets code serialization rebuild it through its two-bool constructor.
 * ConvertTo handles strings first, then builds an InstanceDescriptor from SaveButton and
 * FullScreenButton; other targets go to the base TypeConverter.
 */
using System;

namespace Stimulsoft.Report.Dashboard.Design
{
    public class StiElementLayoutConverter : System.ComponentModel.TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) return true;
            if (destinationType == typeof(string)) return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Returning false keeps the property grid from expanding the layout into child
            // properties.
            return false;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return "(" + Base.Localization.Loc.Get("PropertyMain", "Layout") + ")";

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value != null)
            {
                StiElementLayout layout = value as StiElementLayout;

                // Order must match the constructor's parameters and objs: SaveButton first, then
                // FullScreenButton.
                Type[] types = new Type[] { typeof(bool), typeof(bool) };
                object[] objs = new object[] { layout.SaveButton, layout.FullScreenButton };
                System.Reflection.ConstructorInfo info = types != null ? typeof(StiElementLayout).GetConstructor(types) : null;

                // If no constructor takes exactly two bools, conversion falls through to the base
                // class.
                if (info != null)
                    return this.CreateNewInstanceDescriptor(info, objs);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// The descriptor tells serialization to emit a call to this constructor with these
        /// argument values.
        /// </summary>
        public object CreateNewInstanceDescriptor(System.Reflection.ConstructorInfo info, object[] objs)
        {
            return new System.ComponentModel.Design.Serialization.InstanceDescriptor(info, objs);
        }
        #endregion
    }
}
