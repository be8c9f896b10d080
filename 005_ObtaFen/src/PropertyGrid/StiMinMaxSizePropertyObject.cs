/*
 * Describes a min/max size entry of the property grid. Its one constructor takes the name from the
 * identifier's text and stores three update flags. GetProperty forwards these unchanged to a new
 * StiMinMaxSizeProperty for the objects passed in.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiMinMaxSizePropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        /// <summary>
        /// A new editor is built on every call, and each one shares the same stored settings.
        /// </summary>
        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiMinMaxSizeProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid);
        }

        #endregion

        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;

        public StiMinMaxSizePropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
