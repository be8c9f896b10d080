/*
 * Supplies a data column entry for the property grid. GetProperty creates an ObtaFen
 * StiDataColumnProperty from the stored name and the returnFullPath option.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiDataColumnPropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new  ObtaFen.PropertyGrid.StiDataColumnProperty(progGrid, objs, propertyName, returnFullPath);
        }
        #endregion

        /// <summary>
        /// Defaults to true, both here and as the constructors' optional argument, so a caller that
        /// omits it gets true.
        /// </summary>
        private readonly bool returnFullPath = true;

        public StiDataColumnPropertyObject(StiPropertyObjectId objectId, bool returnFullPath = true)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.returnFullPath = returnFullPath;
        }

        /// <summary>
        /// This overload lets the grid name differ from the id's string.
        /// </summary>
        public StiDataColumnPropertyObject(StiPropertyObjectId objectId, string propertyName, bool returnFullPath = true)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.returnFullPath = returnFullPath;
        }
    }
}
