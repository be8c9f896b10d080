/*
 * Builds a design-time attribute table that sets which types from the assembly holding
 * StiDesignerControl appear in the designer toolbox. Each FrameworkElement or
 * FrameworkContentElement subclass gets a ToolboxBrowsableAttribute copied from its
 * StiWpfToolboxBrowsableAttribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Design
{
    public class RegisterMetadataVS2010 : IProvideAttributeTable
    {
        internal Assembly Assembly
        {
            get
            {
                return typeof(ObtaFen.StiDesignerControl).Assembly;
            }
        }

        #region IProvideAttributeTable

        /// <summary>
        /// The table is rebuilt by scanning every type on each read, and nothing is cached.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                AttributeTableBuilder builder = new AttributeTableBuilder();

                foreach (Type type in Assembly.GetTypes())
                {
                    StiWpfToolboxBrowsableAttribute browsableAttribute =
                        TypeDescriptor.GetAttributes(type)[typeof(StiWpfToolboxBrowsableAttribute)] as StiWpfToolboxBrowsableAttribute;

                    // Types that are not elements are skipped and get no entry in the table.
                    if (type.IsSubclassOf(typeof(FrameworkElement)) || type.IsSubclassOf(typeof(FrameworkContentElement)))
                    {
                        // Elements without the attribute are hidden, so only types marked
                        // browsable appear.
                        bool browsable = browsableAttribute != null && browsableAttribute.Browsable;
                        builder.AddCustomAttributes(type, new ToolboxBrowsableAttribute(browsable));
                    }
                }

                return builder.CreateTable();
            }
        }

        #endregion
    }
}
