using Stimulsoft.Base;
using Stimulsoft.Report;
using System.Windows.Forms;

namespace Stimulsoft.Report.PropertyGrid
{
    /// <summary>
    /// Base for objects that build an IStiProperty for a named property from a grid and the
    /// selected objects.
    /// </summary>
    public abstract class StiPropertyObject
    {
        public string PropertyName { get; protected set; }

        public abstract IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] obj);

    }
}
