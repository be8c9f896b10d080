/*
 * Shows a property whose value has sub-properties as an expander holding a list of child property
 * items. The children are built lazily: SetItems creates them from the current Value the first
 * time the expander opens, or at construction if it starts expanded, and binds the list to Items.
 * IsStatic IsExpandable decides from the descriptor's type converter whether a property gets this
 * editor at all.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiExpandableProperty : StiProperty
    {
        #region Properties
        public Expander Expander { get; set; }

        public ObservableCollection<StiItem> Items { get; set; } = new ObservableCollection<StiItem>();

        public virtual bool IsExpanded { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Non-browsable properties qualify only when the value is a report; otherwise the first
        /// TypeConverterAttribute decides through GetPropertiesSupported, and no such attribute
        /// means false.
        /// </summary>
        public static bool IsExpandable(System.ComponentModel.PropertyDescriptor descriptor, object value)
        {
            if (descriptor.IsBrowsable == false && !(value is StiReport)) return false;

            foreach (Attribute attr in descriptor.Attributes)
            {
                if (attr is TypeConverterAttribute)
                {
                    TypeConverterAttribute attribute = attr as TypeConverterAttribute;
                    System.ComponentModel.TypeConverter converter = Base.StiActivator.CreateObject(attribute.ConverterTypeName) as System.ComponentModel.TypeConverter;
                    return converter.GetPropertiesSupported();
                }
            }

            return false;
        }

        public void SetItems(ItemsControl items)
        {
            // A filled Items collection is reused, so collapsing and reopening keeps the same
            // child items; an empty one is rebuilt on each call.
            if (this.Items == null || this.Items.Count == 0)
            {
                var collection = new StiPropertyCollection(new object[] { this.Value }, false, false, false, this.PropertyGrid);
                this.Items = collection.Items;
            }

            // The binding is created after Items may have been replaced, so it reads the new
            // collection directly.
            Binding binding = new Binding("Items") { Source = this };
            items.SetBinding(ItemsControl.ItemsSourceProperty, binding);
        }
        #endregion

        public StiExpandableProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties) : this(values, properties, false)
        {
        }

        public StiExpandableProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties, bool bIsExpanded) : base(values, properties)
        {
            this.IsExpanded = bIsExpanded;
            this.Expander = new PropertyGridExpanderV1 { Header = this.Name };
            // The expander's open state is bound to IsExpanded on this object, which the
            // constructor sets before binding.
            Binding binding = new Binding("IsExpanded") { Source = this };
            this.Expander.SetBinding(Expander.IsExpandedProperty, binding);

            var sv = new StiScrollViewer();
            // Both scroll bars are disabled, so the child list is laid out at its full size inside
            // the expander.
            sv.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            sv.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            this.Expander.Content = sv;

            var items = new ItemsControl();
            sv.Content = items;

            this.Expander.Expanded += (a, b) =>
            {
                this.SetItems(items);
            };

            if (this.IsExpanded)
                this.SetItems(items);
        }
    }
}
