namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// An object that keeps only the top (or bottom) N rows of its data.
    /// </summary>
    public interface IStiDataTopN
    {
        StiDataTopN TopN { get; set; }
    }
}
