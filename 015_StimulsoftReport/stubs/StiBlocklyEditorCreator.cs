// Stand-in: the blocks editor of the events' scripts (a Blockly editor, which runs in a web view) is outside code
// that this program does not hold. Its assembly is never loaded: the event editors open the code editor, and no
// blocks editor window is created.
using Stimulsoft.Base.Blocks;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report
{
    public static class StiBlocklyEditorCreator
    {
        /// <summary>
        /// Whether the blocks editor's assembly is loaded: never.
        /// </summary>
        public static bool IsAssemblyLoaded => false;

        /// <summary>
        /// The blocks editor's window for the script of an event: none (null).
        /// </summary>
        public static IStiBlocklyEditorWindow GetBlocklyEditorWindow(string script, StiReport report, StiEvent eventValue, bool valueEvent)
        {
            return null;
        }
    }
}
