namespace Stimulsoft.Report.Engine
{
    public enum StiEngineVersion
    {
        /// <summary>
        /// All is zero, so an unset engine version reads as All.
        /// </summary>
        All,
        EngineV1,
        EngineV2,

        /// <summary>
        /// The name the V2 designer's engine version row gives the unset value (an alias of All), which it does not offer.
        /// </summary>
        None = All
    }

    public interface IStiEngineVersionProperty
    {
        StiEngineVersion EngineVersion { get; set; }
    }
}
