namespace Stimulsoft.Base.Dashboard
{
    /// <summary>
    /// Sizes and limits that the dashboard elements share.
    /// </summary>
    public static class StiElementConsts
    {
    }
}
