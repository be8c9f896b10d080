/*
 * Exposes one constant string holding an assembly public key token.
 */
namespace Stimulsoft.Form
{
    public class StiPublicKeyToken
    {
        public const string Key = "PublicKeyToken=ebe6666cba19647a";
    }
}
