using System;
using System.ComponentModel;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Services
{
    /// <summary>
    /// The base class of the services that a StiServiceContainer holds: each service has a name,
    /// a category, the type under which it is looked up and a flag that switches it on or off.
    /// </summary>
    public abstract class StiService
    {
        #region Properties
        /// <summary>
        /// Gets the name of the service; by default the name of its class.
        /// </summary>
        [Browsable(false)]
        public virtual string ServiceName => GetType().Name;

        /// <summary>
        /// Gets the category under which the service is listed.
        /// </summary>
        [Browsable(false)]
        public virtual string ServiceCategory => string.Empty;

        /// <summary>
        /// Gets the type under which the service is looked up in a container.
        /// </summary>
        [Browsable(false)]
        public virtual Type ServiceType => GetType();

        /// <summary>
        /// Gets the text that describes the service; by default its name.
        /// </summary>
        [Browsable(false)]
        public virtual string ServiceInfo => ServiceName;

        /// <summary>
        /// Gets or sets a value which shows whether the service is on.
        /// </summary>
        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [TypeConverter(typeof(StiBoolConverter))]
        public virtual bool ServiceEnabled { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Returns a copy of the service with the same settings; services holding state of their
        /// own give the copy its own.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Frees what the service holds only while it works; services that hold such data
        /// override this.
        /// </summary>
        public virtual void PackService()
        {
        }

        public override string ToString()
        {
            return ServiceName;
        }
        #endregion
    }
}
