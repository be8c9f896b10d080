using System;
using System.ComponentModel;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Base.Localization
{
    public class StiPropertyGridLocalizationService : StiService
    {
        #region Properties
        public sealed override string ServiceCategory => StiLocalization.Services.categorySystem;
        public sealed override Type ServiceType => typeof(StiPropertyGridLocalizationService);

        /// <summary>
        /// Set directly in code, not through the service parameters, and never reset by
        /// Localizable.
        /// </summary>
        private static bool alwaysLocalize = false;
        /// <summary>
        /// Gets or sets value defined how to localize property in PropertyGrid control independent from the localization enable property.
        /// </summary>
        public static bool AlwaysLocalize
        {
            get
            {
                return alwaysLocalize;
            }
            set
            {
                alwaysLocalize = value;
            }
        }

        /// <summary>
        /// Starts false to match the DefaultValue of Localizable.
        /// </summary>
        private static bool isLocalizable = false;
        /// <summary>
        /// True if either the service parameter or AlwaysLocalize is set, so AlwaysLocalize forces
        /// localized names whatever Localizable holds.
        /// </summary>
        public static bool IsLocalizable => isLocalizable || AlwaysLocalize;

        /// <summary>
        /// Gets or sets value defined how to localize property in PropertyGrid component.
        /// </summary>
        [TypeConverter(typeof(StiBoolConverter))]
        [StiServiceParam]
        [DefaultValue(false)]
        [StiCategory("Parameters")]
        public bool Localizable
        {
            get
            {
                return localizable;
            }
            set
            {
                localizable = value;
                // Mirrors the value into the static flag, so the last instance set decides
                // IsLocalizable for the whole process.
                isLocalizable = value;
            }
        }

        private bool localizable = false;
        #endregion
    }
}
