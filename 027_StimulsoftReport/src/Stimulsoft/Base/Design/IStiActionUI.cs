using Stimulsoft.Report.Components;

namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// An object that the property grid edits in the name of a component (an action of it): the type editors
    /// take the report from its component.
    /// </summary>
    public interface IStiActionUI
    {
        /// <summary>
        /// The component the object belongs to.
        /// </summary>
        StiComponent Element { get; }
    }
}
