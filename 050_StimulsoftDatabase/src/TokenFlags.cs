namespace Stimulsoft.Database
{
    /// <summary>
    /// New-line indexes of the spaces the syntax tree writes (the lower the index, the better the place
    /// to break the line): the place of a space after a symbol token.
    /// </summary>
    public static class TokenFlags
    {
        public const int tfSymbol = 2;
    }
}
