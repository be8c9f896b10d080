/*
 * Six script or markup kinds, each fixed to an explicit integer from 0 to 5.
 */
namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public enum StHtmlScriptType
    {
        CSharp = 0,

        VBNet = 1,

        JS = 2,

        SQL = 3,

        XML = 4,

        Blockly = 5
    }
}
