using System;
using System.ComponentModel;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// Describes a service for governing how property description are shown in PropertiGrid components.
    /// </summary>
    public class StiPropertyGridShowDescriptionService : StiService
    {
        #region Properties
        public sealed override string ServiceCategory => Localization.StiLocalization.Services.categorySystem;
        public sealed override Type ServiceType => typeof(StiPropertyGridShowDescriptionService);

        /// <summary>
        /// Gets or sets a value which defines how to show property description in PropertyGrid component.
        /// </summary>
        [DefaultValue(true)]
        [Localization.StiCategory("Parameters")]
        [StiServiceParam]
        [TypeConverter(typeof(Localization.StiBoolConverter))]
        public bool ShowDescription
        {
            get
            {
                return showDescription;
            }
            set
            {
                this.showDescription = value;
                // The static copy follows the last instance whose value was set, so every instance
                // shares one global flag that code without a service reference can read.
                isShowDescription = value;
            }
        }

        /// <summary>
        /// Starts true to match the DefaultValue of ShowDescription, so the flag is right before
        /// any instance sets it.
        /// </summary>
        private static bool isShowDescription = true;
        public static bool IsShowDescription => isShowDescription;

        private bool showDescription = true;
        #endregion
    }
}
