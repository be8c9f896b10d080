/*
 * Abstract base for a named grid property with an object id; subclasses build the actual
 * IStiProperty for a grid and a set of objects.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using System.Windows.Forms;

namespace Stimulsoft.Report.PropertyGrid
{
    public abstract class StiPropertyObject
    {
        protected string propertyName;

        public string PropertyName { get => propertyName; protected set => propertyName = value; }

        public StiPropertyObjectId ObjectId { get; set; }

        public abstract IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] obj);

    }
}
