/*
 * A property grid tab that gets descriptors from StiPropertiesGetter, using the grid's current
 * selection and sort order, and then narrows them by FilterText. The context overload forwards to
 * the two-argument overload, so both paths apply the same filtering. PropertyGrid is read on every
 * call.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.PropertyGridInternal;

namespace Stimulsoft.Base.Design
{
    public class StiPropertiesTab : PropertiesTab
    {
        /// <summary>
        /// Must be assigned before any GetProperties call, because it is dereferenced without a
        /// null check.
        /// </summary>
        internal PropertyGrid PropertyGrid { get; set; }
        public string FilterText { get; set; }

        public override Bitmap Bitmap => StiReportImages.PropertyGrid.Properties(StiImageSize.Small, true) as Bitmap;

        public override string TabName => "Properties Tab";

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
        {
            var originalProperties = this.GetProperties(component, attributes);
            return ProcessFilter(component, originalProperties);
        }

        public override bool CanExtend(object extendee) => true;

        private PropertyDescriptorCollection ProcessFilter(object component, PropertyDescriptorCollection originalProperties)
        {
            // A component outside the current selection keeps all its properties, so only the
            // selected objects' own list is filtered.
            if (!PropertyGrid.SelectedObjects.Contains(component)) return originalProperties;
            if (string.IsNullOrEmpty(FilterText)) return originalProperties;

            // Case-insensitive substring match on display name: filter text "col" keeps both
            // "BackColor" and "Columns".
            var filteredDescriptors = originalProperties
                .Cast<PropertyDescriptor>()
                .Where(prop => prop.DisplayName.IndexOf(this.FilterText, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToArray();
            return new PropertyDescriptorCollection(filteredDescriptors);
        }

        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            var originalProperties = StiPropertiesGetter.GetPropertiesFromComponent(
                component, PropertyGrid.SelectedObjects, PropertyGrid.PropertySort, StiGuiMode.Gdi);

            return ProcessFilter(component, originalProperties);
        }
    }
}
