namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The kind of a data transformation action. No caller names a kind yet: they come with the
    /// data transformation that runs the actions.
    /// </summary>
    public enum StiDataActionType
    {
    }
}
