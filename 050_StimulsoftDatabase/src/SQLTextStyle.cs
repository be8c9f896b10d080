namespace Stimulsoft.Database
{
    /// <summary>
    /// New-line indexes of the spaces the syntax tree writes (the lower the index, the better the place
    /// to break the line): the place of a space that a grammar rule writes between the words of a constant or clause.
    /// </summary>
    public static class SQLTextStyle
    {
        public const int RuleColor = 2;
    }
}
