/*
 * An enum converter that offers no fixed list of standard values, so a property grid shows no
 * drop-down for properties that use it.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Services;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Stimulsoft.Base.Design
{
    public class StiRestrictionsConverter : StiEnumConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Returning false means values are not limited to a standard list.
            return false;
        }

        public StiRestrictionsConverter(Type type) : base(type)
        {
        }
    }
}
