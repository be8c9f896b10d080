using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Toolbars
{
    /// <summary>
    /// The toolbar of the report's file, clipboard and undo commands in the designer without the ribbon; the designer lists it among its
    /// toolbar services (StiDesignerOptions.Toolbars) and shows it when its flag is on.
    /// </summary>
    public class StiStandardToolbarService : StiToolbarService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Toolbars", "ToolbarStandard");

        public override int Position => 1;
        #endregion
    }
}
