/*
 * Supplies a color entry for the property grid. GetProperty creates an ObtaFen StiColorProperty
 * from the name and three update flags. Both constructors derive the name from the id's string, so
 * the name and the id always match.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiColorPropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new  ObtaFen.PropertyGrid.StiColorProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid);
        }
        #endregion

        private readonly bool updatePage = false;
        private readonly bool updateOnlyComponents = false;
        private readonly bool updatePropertyGrid = false;
        
        /// <summary>
        /// Leaves all three flags at their false initializer values.
        /// </summary>
        public StiColorPropertyObject(StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        public StiColorPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
