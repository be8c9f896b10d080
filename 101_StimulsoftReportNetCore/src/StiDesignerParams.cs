/*
 * Designer request values: whether the wizard was used and the report file name.
 */
using Newtonsoft.Json;

namespace Stimulsoft.Report.NetCore
{
    public class StiDesignerParams
    {
        public bool IsWizardUsed { get; set; }

        public string FileName { get; set; }
    }
}
