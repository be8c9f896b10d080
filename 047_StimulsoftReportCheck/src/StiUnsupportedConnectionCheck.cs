#region Using
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Warns that the application being published cannot use a connection of the report. The publish
    /// builders make it for each such connection (StiBuilder.Check); the check does not look for it itself.
    /// </summary>
    public class StiUnsupportedConnectionCheck : StiCheck
    {
        #region Properties.Override
        public override string ShortMessage => StiLocalizationExt.Get("CheckConnection", "StiUnsupportedConnectionCheckShort");

        public override string LongMessage => string.Format(StiLocalizationExt.Get("CheckConnection", "StiUnsupportedConnectionCheckLong"), this.ElementName);

        public override StiCheckStatus Status => StiCheckStatus.Warning;

        public override StiCheckObjectType ObjectType => StiCheckObjectType.Database;
        #endregion

        #region Methods.Override
        /// <summary>
        /// Whether a connection is supported depends on the publish target, so checking alone finds nothing.
        /// </summary>
        public override object ProcessCheck(StiReport report, object obj)
        {
            return null;
        }
        #endregion
    }
}
