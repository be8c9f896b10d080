using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Toolbars
{
    /// <summary>
    /// The toolbox of the designer without the ribbon: the components to insert; it takes no tool
    /// buttons of its own (AddToolButton refuses it).
    /// </summary>
    public class StiToolboxToolbarService : StiToolbarService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Toolbox", "title");

        public override int Position => 9;
        #endregion
    }
}
