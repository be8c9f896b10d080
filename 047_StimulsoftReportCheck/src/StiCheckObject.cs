using System.CodeDom.Compiler;
using System.Collections.Generic;
using Stimulsoft.Report.WCFService;

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// One check of a report check made by the WCF service, as its reply carries it: the check's class name, its
    /// element and the fields of its kind; the designer makes the check of that name again from it.
    /// </summary>
    public class StiCheckObject
    {
        public string Name { get; set; }

        public string ElementName { get; set; }

        public StiWCFCheckObjectType ObjectType { get; set; }

        public CompilerError Error { get; set; }

        public string ComponentName { get; set; }

        public string PropertyName { get; set; }

        public string Columns { get; set; }

        public string DataSources { get; set; }

        public string LostPointsNames { get; set; }

        public bool IsDataSource { get; set; }

        public string RelationsNames { get; set; }

        public string RelationsNameInSource { get; set; }

        public List<string> Actions { get; set; }
    }
}
