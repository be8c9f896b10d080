/*
 * Keeps an object id and a property name, and creates a StiTimeProperty for that name, with the
 * grid and the selected objects, each time GetProperty is called.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiTimePropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject.Methods
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiTimeProperty(progGrid, objs, this.propertyName);
        }
        #endregion

        #region Constructors
		public StiTimePropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }
        #endregion
	}
}
