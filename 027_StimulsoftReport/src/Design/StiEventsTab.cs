/*
 * Supplies a property-grid tab that lists only a component's event properties. GetProperties keeps
 * each property the StiPropertyGrid allows whose type StiTypeFinder.FindType matches against
 * StiEvent and that has no StiEventHideAttribute, and wraps each one in a StiPropertyDescriptor.
 * For a StiReport it also drops events that do not fit the kinds of pages the report holds. The
 * result is then narrowed by FilterText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Design
{
    public class StiEventsTab : PropertyTab
    {
        #region Properties
        /// <summary>
        /// Returns true for any object, so the tab is offered for every selected component.
        /// </summary>
        public override bool CanExtend(object extendee)
        {
            return true;
        }

        /// <summary>
        /// Ignores the context and uses the two-argument overload, so both paths give the same
        /// list.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
        {
            return this.GetProperties(component, attributes);
        }

        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            PropertyDescriptorCollection allProperties = TypeDescriptor.GetProperties(component);
            var filteredProperties = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor prop in allProperties)
            {
                if (StiPropertyGrid.IsAllowedProperty(component.GetType(), prop.Name))
                {
                    var report = component as StiReport;

                    if (report != null)
                    {
                        // RefreshingEvent is shown only when the report has at least one dashboard
                        // page.
                        if (!report.Pages.ContainsDashboards && prop.Name == "RefreshingEvent")
                            continue;

                        // A report made only of dashboards hides its printing, rendering and
                        // report-cache events.
                        if (report.Pages.ContainsOnlyDashboards)
                        {
                            if ((prop.Name == "PrintingEvent") ||
                                (prop.Name == "PrintedEvent") ||
                                (prop.Name == "BeginRenderEvent") ||
                                (prop.Name == "EndRenderEvent") ||
                                (prop.Name == "RenderingEvent") ||
                                (prop.Name == "ReportCacheProcessingEvent"))
                                continue;
                        }
                    }

                    if (StiTypeFinder.FindType(prop.PropertyType, typeof(StiEvent)))
                    {
                        var hide = prop.Attributes[typeof(StiEventHideAttribute)] as StiEventHideAttribute;
                        if (hide == null)
                        {
                            filteredProperties.Add(new StiPropertyDescriptor(prop, true));
                        }
                    }
                }
            }

            filteredProperties.Sort();

            return ProcessFilter(filteredProperties);
        }

        public override Bitmap Bitmap
        {
            get
            {
                return StiReportDesignImages.Actions.Events() as Bitmap;
            }
        }

        public override string TabName
        {
            get
            {
                return "Events Tab";
            }
        }
        #endregion

        /// <summary>
        /// Read again on every GetProperties call, so a new value takes effect the next time the
        /// grid asks for properties.
        /// </summary>
        public string FilterText { get; set; }
        
        private PropertyDescriptorCollection ProcessFilter(PropertyDescriptorCollection originalProperties)
        {
            // A null or empty filter returns the list unchanged.
            if (string.IsNullOrEmpty(FilterText)) return originalProperties;

            // The match is a case-insensitive substring search on DisplayName, so "click" matches
            // a display name such as "DoubleClickEvent".
            var result = originalProperties.Cast<PropertyDescriptor>()
                .Where(prop => prop.DisplayName.IndexOf(this.FilterText, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToArray();

            return new PropertyDescriptorCollection(result);
        }
    }
}
