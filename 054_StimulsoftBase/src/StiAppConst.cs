/*
 * Holds one string constant, a tag followed by an equals sign, used to mark actions text.
 */
namespace Stimulsoft.Base;

public static class StiAppConst
{
    public const string IdentActions = "<actions>=";
}
