using System;
using System.ComponentModel;
using System.Linq;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Shows the properties of an object in the property grid in the order their StiOrder attributes
    /// give (the properties without one come last, by name).
    /// </summary>
    public class StiOrderConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var props = TypeDescriptor.GetProperties(value, attributes);

            var names = props.Cast<PropertyDescriptor>()
                .OrderBy(p => (p.Attributes[typeof(StiOrderAttribute)] as StiOrderAttribute)?.Position ?? int.MaxValue)
                .ThenBy(p => p.Name)
                .Select(p => p.Name)
                .ToArray();

            return props.Sort(names);
        }
    }
}
