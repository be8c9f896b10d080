/*
 * Supplies the "Edit" action attached by the SMTP settings check; it has no Invoke override of its
 * own.
 */
namespace Stimulsoft.Server.Check
{
    public class StiEditSmtpSettingsAction : StiServerCheckerAction
    {
        public override string Name
        {
            get
            {
                return "Edit";
            }
        }

        public override string Description
        {
            get
            {
                return "Edit SMTP Server settings.";
            }
        }
    }
}
