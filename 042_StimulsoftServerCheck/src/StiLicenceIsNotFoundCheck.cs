/*
 * Carries the trial-version warning text and status. ProcessCheck returns null for every input, so
 * running this check never yields an instance to report.
 */
namespace Stimulsoft.Server.Check
{
    public class StiLicenceIsNotFoundCheck : StiServerCheck
    {        
        public override string ShortMessage
        {
            get
            {
                return "You are using a trial version.";
            }
        }

        public override string LongMessage
        {
            get
            {
                return "You are using the trial version of Stimulsoft Server. Please, buy the license to activate the product.";
            }
        }

        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Warning;
            }
        }

        /// <summary>
        /// No condition is tested here, which is why the check never fires on its own.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            return null;
        }
    }
}
