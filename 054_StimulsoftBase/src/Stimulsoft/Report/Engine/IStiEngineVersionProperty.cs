namespace Stimulsoft.Report.Engine
{
    public enum StiEngineVersion
    {
        /// <summary>
        /// All is zero, so an unset engine version reads as All.
        /// </summary>
        All,
        EngineV1,
        EngineV2
    }

    public interface IStiEngineVersionProperty
    {
        StiEngineVersion EngineVersion { get; set; }
    }
}
