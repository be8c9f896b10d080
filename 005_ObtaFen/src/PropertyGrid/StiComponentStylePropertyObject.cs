/*
 * Supplies the component style entry for the property grid. GetProperty creates an ObtaFen
 * StiComponentStyleProperty named after ObjectId's string.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiComponentStylePropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            // The name is computed from ObjectId here rather than read from propertyName, which
            // the constructor never sets.
            return new  ObtaFen.PropertyGrid.StiComponentStyleProperty(progGrid, objs, this.ObjectId.ToString());
        }
        #endregion
        public StiComponentStylePropertyObject(StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
        }
    }
}
