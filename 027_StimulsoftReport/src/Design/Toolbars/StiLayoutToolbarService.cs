using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Toolbars
{
    /// <summary>
    /// The toolbar of the alignment, size and order of the selected components in the designer without the ribbon; the designer lists it among its
    /// toolbar services (StiDesignerOptions.Toolbars) and shows it when its flag is on.
    /// </summary>
    public class StiLayoutToolbarService : StiToolbarService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Toolbars", "ToolbarLayout");

        public override int Position => 3;
        #endregion
    }
}
