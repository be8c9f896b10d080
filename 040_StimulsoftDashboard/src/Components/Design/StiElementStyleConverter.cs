/*
 * Turns a dashboard element's style identifier into the text a property grid shows for it.
 * ConvertTo reads the owning object from the descriptor context as a dashboard element style. For
 * the Custom identifier it prefers the owner's custom style name; otherwise it hands the
 * identifier to GetItemText for a localized name. A value that is not a style identifier, or an
 * owner without that interface, reads as not assigned.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Stimulsoft.Base.Drawing;
using System.ComponentModel.Design.Serialization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using System.Globalization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Design
{
    public class StiElementStyleConverter : TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                var style = context.Instance as IStiDashboardElementStyle;

                // Both conditions are needed: the identifier picks the text and the owner supplies
                // CustomStyleName. A Custom identifier with a blank or whitespace-only name falls
                // through to the generic text.
                if (value is StiElementStyleIdent ident && style != null)
                {
                    var styleIdent = (StiElementStyleIdent)value;
                    if (styleIdent == StiElementStyleIdent.Custom && !string.IsNullOrWhiteSpace(style.CustomStyleName))
                    {
                        return style.CustomStyleName;
                    }

                    return GetItemText(styleIdent);
                }

                return $"({Loc.Get("Report", "NotAssigned")})";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Maps an item to display text. Auto gets the main localized word, and other identifiers
        /// are looked up by their enum name under PropertyColor, keeping the enum name when the
        /// lookup returns null. Styles give their Name, strings pass through, and anything else
        /// gives an empty string.
        /// </summary>
        private static string GetItemText(object item)
        {
            if (item is StiElementStyleIdent)
            {
                if ((StiElementStyleIdent)item == StiElementStyleIdent.Auto)
                {
                    return Loc.GetMain("Auto");
                }
                string result = item.ToString();
                string str = StiLocalization.Get("PropertyColor", item.ToString(), false);
                return str ?? result;
            }
            if (item is StiBaseStyle)
            {
                return (item as StiBaseStyle).Name;
            }
            if (item is string)
            {
                return item as string;
            }
            return "";
        }
        #endregion
    }
}
