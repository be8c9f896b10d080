/*
 * Marks a property with a localization key. PropertyLabel looks up the text under the
 * "PropertyMain" category every time it is read, not when the attribute is constructed.
 */
using System;
using Stimulsoft.Form.Localization;

namespace Stimulsoft.Form
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class StiPropertyLabelKeyAttribute : Attribute
    {
        #region Properties
        private readonly string propertyLabel;
        public string PropertyLabel => StiLocalization.Get("PropertyMain", propertyLabel);
        #endregion

        public StiPropertyLabelKeyAttribute(string propertyLabel)
        {
            this.propertyLabel = propertyLabel;
        }
    }
}
