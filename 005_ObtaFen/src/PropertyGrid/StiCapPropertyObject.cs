/*
 * Supplies a cap entry for the property grid, creating an ObtaFen StiCapProperty from the stored
 * name and three update flags on each GetProperty call.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiCapPropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new  ObtaFen.PropertyGrid.StiCapProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid);
        }
        #endregion

        private readonly bool updatePage = false;
        private readonly bool updateOnlyComponents = false;
        private readonly bool updatePropertyGrid = false;

        /// <summary>
        /// This is the only constructor, so every instance takes explicit flags. The name is always
        /// the id's string, so a custom name cannot be set.
        /// </summary>
        public StiCapPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
