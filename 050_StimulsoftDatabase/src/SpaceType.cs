namespace Stimulsoft.Database
{
    /// <summary>
    /// New-line indexes of the spaces the syntax tree writes (the lower the index, the better the place
    /// to break the line): the places between the items of an expression (a space where the line may break) and after an operator (a worse place to break).
    /// </summary>
    public static class SpaceType
    {
        public const int SpaceBetweenItems = 2;
        public const int SpaceAfterOperator = 3;
    }
}
