namespace Stimulsoft.Database
{
    /// <summary>
    /// New-line indexes of the spaces the syntax tree writes (the lower the index, the better the place
    /// to break the line): a soft space (one where the line may break).
    /// </summary>
    public static class SQLSpaceKinds
    {
        public const int Soft = 2;
    }
}
