using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.WpfDesign.Designer;

/// <summary>
/// Represents the class for the WPF design component.
/// </summary>
public class StiWpfComponentDesigner : StiComponentDesigner
{
    #region Methods
    #endregion

    #region Constructors
    /// <summary>
    /// Passes the designer to the base designer unchanged; this type adds no behaviour of its own.
    /// </summary>
    public StiWpfComponentDesigner(IStiDesignerBase designer)
        : base(designer)
    {
    }
    #endregion
}
