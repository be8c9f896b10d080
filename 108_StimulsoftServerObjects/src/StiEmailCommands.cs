/*
 * Declares the single Send command, which carries one StiEmail, derives from StiCommand rather
 * than an account or developer base, and is limited to AdministratorOnly.
 */
namespace Stimulsoft.Server.Objects
{
    public static class StiEmailCommands
    {
        public class Send : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.EmailSend;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            #endregion

            #region Properties

            public StiEmail Email { get; set; }

            #endregion
        }
    }
}
