using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Toolbars
{
    /// <summary>
    /// The toolbar of the borders of the selected components in the designer without the ribbon; the designer lists it among its
    /// toolbar services (StiDesignerOptions.Toolbars) and shows it when its flag is on.
    /// </summary>
    public class StiBordersToolbarService : StiToolbarService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("PropertyMain", "Borders");

        public override int Position => 4;
        #endregion
    }
}
