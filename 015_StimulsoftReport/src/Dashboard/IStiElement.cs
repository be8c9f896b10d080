using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Components;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A dashboard element: a report component that the dashboards assembly implements.
    /// </summary>
    public interface IStiElement : IStiReportComponent, IStiQueryObject, IStiElementKey
    {
        #region Properties
        /// <summary>
        /// Name of the element (the component's name).
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Zoom of the page that holds the element (1 without a page).
        /// </summary>
        double Zoom { get; }

        /// <summary>
        /// True when the element queries data (an element whose content is all fixed does not).
        /// </summary>
        bool IsQuerable { get; }

        /// <summary>
        /// True when the element has what it needs to show content.
        /// </summary>
        bool IsDefined { get; }

        bool IsEnabled { get; }

        StiReport Report { get; set; }

        /// <summary>
        /// The page (the dashboard) that holds the element.
        /// </summary>
        StiPage Page { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// All the meters of the element, those that make its data and those that only design it.
        /// </summary>
        List<IStiMeter> FetchAllMeters();
        #endregion
    }
}
