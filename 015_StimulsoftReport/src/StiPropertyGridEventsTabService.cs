/*
 * Holds a configurable switch for whether the property grid shows its events tab. IsShowEventsTab
 * reads and writes the switch on the instance registered in StiConfig.Services.
 */
#region Using directives

using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Units;
#endregion

namespace Stimulsoft.Report
{
	#region StiPropertyGridEventsTabService
    public class StiPropertyGridEventsTabService : StiService
    {
        #region Properties
        public sealed override string ServiceCategory
        {
            get
            {
                return StiLocalization.Services.categorySystem;
            }
        }
        #endregion

        #region Methods
        public sealed override Type ServiceType
        {
            get 
            {
                return typeof(StiPropertyGridEventsTabService);
            }
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Defaults to true, which matches the DefaultValue attribute below.
        /// </summary>
        private bool showEventsTab = true;
        /// <summary>
        /// Marked as a service parameter, with a bool converter and category, so the setting
        /// appears among the service's configurable parameters.
        /// </summary>
        [StiServiceParam]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [StiCategory("Parameters")]
        public bool ShowEventsTab
        {
            get
            {
                return this.showEventsTab;
            }
            set
            {
                this.showEventsTab = value;
            }
        }
        #endregion


        /// <summary>
        /// With no registered service, the getter returns true and the setter discards the value,
        /// so assigning false and reading back still gives true.
        /// </summary>
        public static bool IsShowEventsTab
        {
            get
            {
                StiPropertyGridEventsTabService service = StiConfig.Services.GetService(typeof(StiPropertyGridEventsTabService)) as StiPropertyGridEventsTabService;
                if (service == null)
                    return true;
                
                return service.ShowEventsTab;
            }
            set
            {
                StiPropertyGridEventsTabService service = StiConfig.Services.GetService(typeof(StiPropertyGridEventsTabService)) as StiPropertyGridEventsTabService;
                if (service != null)
                    service.ShowEventsTab = value;
            }
        }
    }
    #endregion
}
