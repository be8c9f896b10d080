/*
 * Defines one command that turns a TinyKey string into a StiTinyKey result, needing no
 * authentication and returning null permissions.
 */
namespace Stimulsoft.Server.Objects
{
    public static class StiTinyKeyCommands
    {
        #region Commands

        public class GetObject : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.TinyKeyGetObject;

            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public string TinyKey { get; set; }

            public StiTinyKey ResultTinyKey { get; set; }

            #endregion
        }

        #endregion
    }
}
