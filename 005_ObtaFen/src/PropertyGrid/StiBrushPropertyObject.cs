/*
 * Describes a brush entry for the property grid. GetProperty creates an ObtaFen StiBrushProperty
 * from the stored name and three update flags. The constructors differ only in whether the name
 * comes from the caller or from the id's string, and whether the flags are supplied.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiBrushPropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            // ObjectId is not passed here; the property receives only the name and the flags.
            return new  ObtaFen.PropertyGrid.StiBrushProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid);
        }
        #endregion

        private readonly bool updatePage = false;
        private readonly bool updateOnlyComponents = false;
        private readonly bool updatePropertyGrid = false;

        /// <summary>
        /// Sets no flags, so all three keep their false initializer values.
        /// </summary>
        public StiBrushPropertyObject(StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        public StiBrushPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        public StiBrushPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
