/// <summary>
/// Holds a public key token string in the form used inside assembly names.
/// </summary>
public class StiPublicKeyToken
{
    #region Const
    public const string Key = "PublicKeyToken=ebe6666cba19647a";
    #endregion
}
