/*
 * Supplies the WPF designer with an attribute table that shows or hides each element type of the
 * dashboard viewer assembly in the toolbox, translating the library's own browsable attribute into
 * the designer's ToolboxBrowsableAttribute.
 */
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Design
{
    public class RegisterMetadataVS2010 : IProvideAttributeTable
    {
        internal System.Reflection.Assembly Assembly
        {
            get
            {
                return typeof(StiWpfDashboardViewerControl).Assembly;
            }
        }

        public AttributeTable AttributeTable
        {
            get
            {
                var builder = new AttributeTableBuilder();
                // Every read rebuilds the table by scanning all types of the assembly.
                foreach (System.Type type in Assembly.GetTypes())
                {
                    if (type.IsSubclassOf(typeof(FrameworkElement)) || type.IsSubclassOf(typeof(FrameworkContentElement)))
                    {
                        //Check ToolBoxBrowsable
                        var attr = TypeDescriptor.GetAttributes(type)[typeof(StiWpfToolboxBrowsableAttribute)] as StiWpfToolboxBrowsableAttribute;
                        // Types lacking the attribute, or with Browsable null or false, get false
                        // and are hidden.
                        bool browsable = attr?.Browsable == true;

                        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(browsable));
                    }
                }

                return builder.CreateTable();
            }
        }
    }
}
