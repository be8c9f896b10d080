using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base class of the report components that declares their name (report classes made from a template set the
    /// name through it).
    /// </summary>
    public abstract class StiBase : StiService
    {
        /// <summary>
        /// Gets or sets the name of the component.
        /// </summary>
        public abstract string Name { get; set; }
    }
}
