/*
 * A grid tab that shows only service parameters. It takes a component's properties from
 * TypeDescriptor and keeps those that carry StiServiceParamAttribute and pass
 * StiPropertyGrid.IsAllowedProperty. Each kept property is wrapped in a StiPropertyDescriptor. The
 * tab name is localized.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.Design;

namespace Stimulsoft.Base.Design
{
    public class StiServicesTab : PropertyTab
    {
        public override bool CanExtend(object extendee)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
        {
            // The context is ignored; the result depends only on the component.
            return this.GetProperties(component, attributes);
        }

        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            var originalProperties = TypeDescriptor.GetProperties(component);

            var properties = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor property in originalProperties)
            {
                // Both tests must pass: a property without the service parameter attribute is
                // dropped even when it is allowed for the type.
                if (StiPropertyGrid.IsAllowedProperty(component.GetType(), property.Name) &&
                    property.Attributes[typeof(StiServiceParamAttribute)] != null)
                {
                    properties.Add(new StiPropertyDescriptor(property));
                }
            }
            return properties;
        }

        public override Bitmap Bitmap => StiReportImages.PropertyGrid.Events(StiImageSize.Small, true) as Bitmap;

        public override string TabName => StiLocalization.Get("Report", "PropertiesTab");
    }
}
