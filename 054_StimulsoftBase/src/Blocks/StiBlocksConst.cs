/*
 * Holds the opening xml element tag carrying the Blockly XML namespace.
 */
namespace Stimulsoft.Base.Blocks;

public static class StiBlocksConst
{
    public const string IdentXml = "<xml xmlns=\"https://developers.google.com/blockly/xml\">";
}
