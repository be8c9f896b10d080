using Stimulsoft.Base.Design;
using Stimulsoft.Report;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Gives the properties of a component that the property grids of the designers show: the
    /// browsable ones up to the level chosen in the grid's configuration menu
    /// (StiOptions.Designer.PropertyGrid.PropertyLevel), in the order of the grid's sort.
    /// </summary>
    public static class StiPropertiesGetter
    {
        /// <summary>
        /// Returns the properties of the component. A property without a level attribute is shown
        /// at every level; one marked with a level higher than the chosen one is left out.
        /// </summary>
        public static PropertyDescriptorCollection GetPropertiesFromComponent(object component, object[] selectedObjects,
            PropertySort propertySort, StiGuiMode guiMode = StiGuiMode.Gdi)
        {
            if (component == null)
                return new PropertyDescriptorCollection(new PropertyDescriptor[0]);

            var level = StiOptions.Designer.PropertyGrid.PropertyLevel;

            var props = TypeDescriptor.GetProperties(component, new Attribute[] { BrowsableAttribute.Yes })
                .Cast<PropertyDescriptor>()
                .Where(prop =>
                {
                    var levelAttr = prop.Attributes[typeof(StiPropertyLevelAttribute)] as StiPropertyLevelAttribute;
                    return levelAttr == null || levelAttr.Level <= level;
                });

            if (propertySort == PropertySort.Alphabetical)
                props = props.OrderBy(prop => prop.DisplayName, StringComparer.CurrentCultureIgnoreCase);

            // Mono's grid looks the category of a property up among the grid's items by their labels before its
            // categories, so it filed the properties of a category named as a property (a series' Value and Argument)
            // under that property and showed neither: there such a category ends in a space that no name has.
            if (Type.GetType("Mono.Runtime") != null)
            {
                var names = props.Select(prop => prop.DisplayName).ToList();
                props = props.Select(prop => names.Contains(prop.Category)
                    ? TypeDescriptor.CreateProperty(prop.ComponentType, prop, new CategoryAttribute(prop.Category + " "))
                    : prop).ToList();
            }

            return new PropertyDescriptorCollection(props.ToArray());
        }
    }
}
