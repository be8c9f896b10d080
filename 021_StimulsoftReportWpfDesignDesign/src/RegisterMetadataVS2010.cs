/*
 * Builds a design-time attribute table that sets which WPF element types in the viewer control's
 * assembly appear in the designer toolbox. Each element type is marked visible only if it carries
 * an enabled StiWpfToolboxBrowsableAttribute. The table is rebuilt on every read of
 * AttributeTable.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Reflection;

using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;

using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign.Design
{
    public class RegisterMetadataVS2010 : IProvideAttributeTable
	{
		#region Properties
        /// <summary>
        /// Locates the assembly through a known type in it rather than by name.
        /// </summary>
        internal Assembly Assembly
        {
            get
            {
                return typeof(Stimulsoft.Report.Viewer.StiWpfViewerControl).Assembly;
            }
        }
		#endregion

		#region IProvideAttributeTable Members
		public AttributeTable AttributeTable
		{
			get
            {
                AttributeTableBuilder builder = new AttributeTableBuilder();
                StiWpfToolboxBrowsableAttribute attribute;
                bool browsable;
                foreach (Type type in this.Assembly.GetTypes())
                {
                    // IsSubclassOf is strict, so FrameworkElement and FrameworkContentElement
                    // themselves are excluded.
                    if (type.IsSubclassOf(typeof(FrameworkElement)) || type.IsSubclassOf(typeof(System.Windows.FrameworkContentElement)))
                    {
                        attribute = TypeDescriptor.GetAttributes(type)[typeof(StiWpfToolboxBrowsableAttribute)] as StiWpfToolboxBrowsableAttribute;
                        // A type without the attribute counts as false and is hidden from the
                        // toolbox.
                        browsable = attribute != null && attribute.Browsable;
                        builder.AddCustomAttributes(type, new Attribute[] { new Microsoft.Windows.Design.ToolboxBrowsableAttribute(browsable) });
                    }
                }
                return builder.CreateTable();
			}
		}
		#endregion
	}
}
