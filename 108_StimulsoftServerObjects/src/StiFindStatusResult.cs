/*
 * Task status result tagged with the Find ident, adding an optional result page index; the
 * manifest constructor copies the common fields through the base constructor.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiFindStatusResult : StiStatusResult
    {
        #region Properties
        public override StiStatusResultIdent Ident => StiStatusResultIdent.Find;

        public long? ResultPageIndex { get; set; }
        #endregion

        #region Methods
        public StiFindStatusResult()
        {

        }

        public StiFindStatusResult(StiTaskManifest manifest)
            : base(manifest)
        {

        }
        #endregion
    }
}
