using Stimulsoft.Base.DraleBex;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Tells the editors of the report whether they offer the AI assistant.
    /// </summary>
    public static partial class StiAIHelper
    {
        /// <summary>
        /// Returns whether the AI assistant can be opened: whether its assembly is at hand.
        /// </summary>
        public static bool IsAIChatEnabled()
        {
            return StiAIAssistantCreator.IsAIChatEnabled();
        }
    }
}
