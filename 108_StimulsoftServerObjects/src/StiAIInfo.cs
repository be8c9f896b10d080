using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// AI chat quota for a workspace; MaxAIChatTokens starts at the declared 100 in a new object.
    /// </summary>
    public class StiAIInfo : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string? WorkspaceKey { get; set; }

        [DefaultValue(true)]
        public bool AIChatEnabled { get; set; } = true;

        [DefaultValue(100)]
        public long MaxAIChatTokens { get; set; } = 100;

        [DefaultValue(0)]
        public long UsedAIChatTokens { get; set; }
        #endregion
    }
}
