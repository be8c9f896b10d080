namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// How a filter rule joins the rules before it: all And rules must hold, and of the Or rules one.
    /// </summary>
    public enum StiDataFilterOperation
    {
        And,
        Or
    }
}
