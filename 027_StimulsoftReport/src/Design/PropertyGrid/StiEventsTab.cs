/*
 * Supplies the property grid with an events tab, a filtered properties tab and a descriptor that
 * gives event rows a readable name. StiEventsTab asks TypeDescriptor for a component's properties
 * and keeps those that the grid allows, that StiTypeFinder matches against StiEvent and that carry
 * no StiEventHideAttribute. For reports it also drops some events depending on dashboard pages. It
 * then orders the kept properties, wraps each in StiEventPropertyDescriptor and narrows them by
 * FilterText. StiPropertiesTab gets its properties from StiPropertiesGetter through the
 * PropertyGrid it holds and applies the same case-insensitive filter to the grid's selected
 * objects only.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Report.Design.PropertyGrid
{
    /// <summary>
    /// Shown in place of each event descriptor that StiEventsTab keeps, so event rows get a
    /// readable name; the base constructor receives the wrapped descriptor and true.
    /// </summary>
    public class StiEventPropertyDescriptor : StiPropertyDescriptor
    {
        #region Properties.Override
        public override string DisplayName
        {
            get
            {
                // The localized name is used only when it differs from the raw name, so a lookup
                // that just echoes the name falls through to the derived name.
                if (this.IsLocalizableProperties)
                {
                    var locName = this.LocalizedName;

                    if (!string.Equals(locName, this.Name, StringComparison.Ordinal))
                        return locName;
                }

                return GetEventDisplayName(this.Name);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Strips a trailing "Event" and hands the rest to UpdateDisplayName, so "BeginRenderEvent"
        /// is formatted from "BeginRender"; null, empty or whitespace names come back unchanged.
        /// </summary>
        private static string GetEventDisplayName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return name;

            if (name.EndsWith("Event", StringComparison.Ordinal))
                name = name.Substring(0, name.Length - "Event".Length);

            return UpdateDisplayName(name);
        }
        #endregion

        public StiEventPropertyDescriptor(PropertyDescriptor propertyDescriptor)
            : base(propertyDescriptor, true)
        {
        }
    }

    public class StiEventsTab : PropertyTab
    {
        public override bool CanExtend(object extendee)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
        {
            return GetProperties(component, attributes);
        }

        /// <summary>
        /// The context overload forwards here, so both entry points yield the same list.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            var originalPropCollection = TypeDescriptor.GetProperties(component);

            var list = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor descr in originalPropCollection)
            {
                if (StiPropertyGrid.IsAllowedProperty(component.GetType(), descr.Name))
                {
                    var report = component as StiReport;
                    if (report != null)
                    {
                        // RefreshingEvent is listed only when the report has dashboard pages, and
                        // the printing, rendering and cache events are dropped when every page is
                        // a dashboard.
                        if (!report.Pages.ContainsDashboards && descr.Name == "RefreshingEvent")
                            continue;

                        if (report.Pages.ContainsOnlyDashboards &&
                             (descr.Name == "PrintingEvent" ||
                             descr.Name == "PrintedEvent" ||
                             descr.Name == "BeginRenderEvent" ||
                             descr.Name == "EndRenderEvent" ||
                             descr.Name == "RenderingEvent" ||
                             descr.Name == "ReportCacheProcessingEvent"))
                            continue;
                    }

                    if (StiTypeFinder.FindType(descr.PropertyType, typeof(StiEvent)))
                    {
                        // The attribute's presence alone hides the event; none of its members are
                        // read.
                        var hideAttr = descr.Attributes[typeof(StiEventHideAttribute)] as StiEventHideAttribute;
                        if (hideAttr == null)
                        {
                            list.Add(descr);
                        }
                    }
                }
            }

            // Ordering happens before filtering, and the filter enumerates the sorted collection,
            // so filtered rows keep the same order.
            var properties = GetOrderedProperties(list);
            if (string.IsNullOrEmpty(this.FilterText))
                return properties;

            return new PropertyDescriptorCollection(this.GetFilteredProperties(properties));
        }

        /// <summary>
        /// Descriptors without StiOrderAttribute sort as int.MaxValue, after every positioned one,
        /// with ties broken by name; positions 2 and 1 plus an unordered "Click" give 1, 2, Click.
        /// That name sequence is then handed to Sort, because the wrappers keep their original
        /// names.
        /// </summary>
        private static PropertyDescriptorCollection GetOrderedProperties(List<PropertyDescriptor> properties)
        {
            var properyNames = properties
                .OrderBy(p =>
                {
                    var orderAttr = p.Attributes[typeof(StiOrderAttribute)] as StiOrderAttribute;
                    return orderAttr == null ? int.MaxValue : orderAttr.Position;
                })
                .ThenBy(p => p.Name)
                .Select(p => p.Name)
                .ToArray();

            var propertyDescriptors = properties
                .Select(prop => new StiEventPropertyDescriptor(prop))
                .ToArray<PropertyDescriptor>();

            return new PropertyDescriptorCollection(propertyDescriptors).Sort(properyNames);
        }

        /// <summary>
        /// Matches against DisplayName, so for event rows the localized or suffix-stripped text is
        /// searched: "render" finds "BeginRender".
        /// </summary>
        private PropertyDescriptor[] GetFilteredProperties(PropertyDescriptorCollection properties) =>
            properties.Cast<PropertyDescriptor>().Where(prop => prop.DisplayName.IndexOf(this.FilterText, StringComparison.OrdinalIgnoreCase) >= 0).ToArray<PropertyDescriptor>();

        public override System.Drawing.Bitmap Bitmap
        {
            get
            {
                return StiReportDesignImages.Actions.Events() as System.Drawing.Bitmap;
            }
        }

        public override string TabName
        {
            get
            {
                return "Events Tab";
            }
        }

        /// <summary>
        /// Null or empty turns filtering off.
        /// </summary>
        public string FilterText { get; set; }
    }

    public class StiPropertiesTab : System.Windows.Forms.PropertyGridInternal.PropertiesTab
    {
        /// <summary>
        /// Read by both GetProperties overloads and by ProcessFilter without a null check, so it
        /// has to be assigned before the grid queries the tab.
        /// </summary>
        internal System.Windows.Forms.PropertyGrid PropertyGrid { get; set; }

        public string FilterText { get; set; }

        public override System.Drawing.Bitmap Bitmap
        {
            get
            {
                return StiReportImages.PropertyGrid.Properties() as System.Drawing.Bitmap;
            }
        }

        public override string TabName
        {
            get
            {
                return "Properties Tab";
            }
        }

        /// <summary>
        /// Gets the already filtered list from the two-argument overload and passes it through
        /// ProcessFilter again; this gives the same set.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
        {
            var originalProperties = GetProperties(component, attributes);

            return this.ProcessFilter(component, originalProperties);
        }

        public override bool CanExtend(object extendee)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            var originalPropCollection = StiPropertiesGetter.GetPropertiesFromComponent(component, this.PropertyGrid.SelectedObjects, this.PropertyGrid.PropertySort);

            return this.ProcessFilter(component, originalPropCollection);
        }

        private PropertyDescriptorCollection ProcessFilter(object component, PropertyDescriptorCollection originalProperties)
        {
            // Objects other than the grid's current selection come back unfiltered, so FilterText
            // only narrows the rows of the selected objects.
            if (!this.PropertyGrid.SelectedObjects.Contains(component))
            {
                return originalProperties;
            }

            if (string.IsNullOrEmpty(this.FilterText))
            {
                return originalProperties;
            }

            PropertyDescriptor[] filteredArray = originalProperties
                                                    .Cast<PropertyDescriptor>()
                                                    .Where(prop => prop.DisplayName.IndexOf(this.FilterText, StringComparison.OrdinalIgnoreCase) >= 0)
                                                    .ToArray();

            return new PropertyDescriptorCollection(filteredArray);
        }
    }
}
