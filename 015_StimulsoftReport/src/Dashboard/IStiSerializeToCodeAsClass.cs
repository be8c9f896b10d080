namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A property object that the report's code generator writes as a class of its own.
    /// </summary>
    public interface IStiSerializeToCodeAsClass
    {
    }
}
