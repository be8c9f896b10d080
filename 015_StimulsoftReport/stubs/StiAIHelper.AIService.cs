// Stand-in: the AI assistant's service (its chat sessions and the cloud they call) is outside code and is not
// reached here. The AI option that StiAIAssistantCreator asks for answers off, so the editors and the designer
// offer no AI assistant; the editing commands the assistant would send are applied only when a batch is given to
// the designer's AI wrappers.
namespace Stimulsoft.Report.Helpers
{
    public static partial class StiAIHelper
    {
        /// <summary>
        /// Returns whether the AI assistant is switched on: never, its service is not reached.
        /// </summary>
        public static bool IsAIOptionEnabled()
        {
            return false;
        }
    }
}
