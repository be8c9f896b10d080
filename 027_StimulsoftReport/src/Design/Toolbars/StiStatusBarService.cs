using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Toolbars
{
    /// <summary>
    /// The toolbar of the status bar of the designer in the designer without the ribbon; the designer lists it among its
    /// toolbar services (StiDesignerOptions.Toolbars) and shows it when its flag is on.
    /// </summary>
    public class StiStatusBarService : StiToolbarService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Toolbars", "ToolbarStatusBar");

        public override int Position => 10;
        #endregion
    }
}
