/*
 * Builds the designer's attribute table, which decides which element types from one assembly show
 * in the toolbox. Each type deriving from FrameworkElement or FrameworkContentElement gets a
 * ToolboxBrowsableAttribute, true only when it carries a StiWpfToolboxBrowsableAttribute with
 * Browsable set. The table is rebuilt on every read of AttributeTable.
 */
using System;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Extensibility;
using System.ComponentModel;
using System.Reflection;

namespace Stimulsoft.Report.Wpf.Design
{
    /// <summary>
    /// Tells VS how to construct your attribute table in VS2010 and up.
    /// Should have a default constructor.
    /// </summary>
    public class RegisterMetadataVS2010 : IProvideAttributeTable
    {
        #region IProvideAttributeTable Members

        internal Assembly Assembly
        {
            get
            {
                // The assembly is found through a type it contains, so every scanned type comes
                // from the assembly holding StiWpfViewerControl.
                return typeof(Stimulsoft.Report.Viewer.StiWpfViewerControl).Assembly;
            }
        }

        public AttributeTable AttributeTable
        {
            get
            {
                AttributeTableBuilder builder = new AttributeTableBuilder();
                Type[] types = Assembly.GetTypes();
                foreach (Type type in types)
                {
                    //ToolboxBrowsable
                    if (type.IsSubclassOf(typeof(System.Windows.FrameworkElement)) || type.IsSubclassOf(typeof(System.Windows.FrameworkContentElement)))
                    {
                        var attributeTypeDescriptor = TypeDescriptor.GetAttributes(type)[typeof(StiWpfToolboxBrowsableAttribute)] as StiWpfToolboxBrowsableAttribute;
                        // A missing attribute counts as hidden, so element types stay out of the
                        // toolbox unless they opt in.
                        bool show = attributeTypeDescriptor != null && attributeTypeDescriptor.Browsable;
                        builder.AddCustomAttributes(type, new Microsoft.Windows.Design.ToolboxBrowsableAttribute(show));
                    }
                }
                // Types that derive from neither base get no entry in the table.
                return builder.CreateTable();
            }
        }

        #endregion
    }
}
