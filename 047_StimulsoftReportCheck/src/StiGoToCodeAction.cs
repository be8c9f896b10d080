#region Using
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Offers to show the place of a compilation error in the report's code. The designer that shows
    /// the check moves its code editor to the error (StiCompilationErrorCheck.Error); the action
    /// changes nothing in the report itself.
    /// </summary>
    public class StiGoToCodeAction : StiAction
    {
        #region Properties.Override
        public override string Name => StiLocalizationExt.Get("CheckActions", "GoToCode");

        public override string Description => StiLocalizationExt.Get("CheckActions", "StiGoToCodeActionDescription");
        #endregion
    }
}
