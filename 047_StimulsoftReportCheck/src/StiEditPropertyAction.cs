#region Using
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Offers to edit the property whose expression did not compile. The designer that shows the check opens the
    /// property of the component that the error names (StiCompilationErrorCheck.ComponentName, PropertyName); the action
    /// changes nothing in the report itself.
    /// </summary>
    public class StiEditPropertyAction : StiAction
    {
        #region Properties.Override
        public override string Name => StiLocalizationExt.Get("CheckActions", "EditProperty");

        public override string Description => StiLocalizationExt.Get("CheckActions", "StiEditPropertyActionDescription");
        #endregion
    }
}
