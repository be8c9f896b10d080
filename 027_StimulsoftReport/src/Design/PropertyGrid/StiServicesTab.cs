/*
 * A property-grid tab that lists only the properties marked with StiServiceParamAttribute, each
 * wrapped in a StiPropertyDescriptor. CanExtend accepts any object. The overload that takes a
 * context ignores it and calls the two-argument GetProperties. The tab's icon comes from the
 * report images and its name is localized.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Design.PropertyGrid
{
    #region StiServicesTab
    public class StiServicesTab : PropertyTab
    {
        #region Properties
        public override Bitmap Bitmap => StiReportImages.PropertyGrid.Events() as Bitmap;

        public override string TabName => StiLocalization.Get("Report", "PropertiesTab");
        #endregion

        #region Methods.override
        public override bool CanExtend(object extendee)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
        {
            return GetProperties(component, attributes);
        }

        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            // Reads every property of the component without applying the attributes argument, so
            // all selection happens in the loop below.
            var collection = TypeDescriptor.GetProperties(component);
            var collection2 = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor oldProp in collection)
            {
                // A property is kept only if it is allowed for the component's runtime type and
                // also carries the service parameter attribute.
                if (StiPropertyGrid.IsAllowedProperty(component.GetType(), oldProp.Name))
                {
                    if (oldProp.Attributes[typeof(StiServiceParamAttribute)] != null)
                        collection2.Add(new StiPropertyDescriptor(oldProp));
                }
            }
            // The collection is empty when no property passes both checks.
            return collection2;
        }
        #endregion
    }
    #endregion
}
