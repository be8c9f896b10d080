/*
 * Describes a style property for the report property grid. It stores the property identifier, uses
 * the identifier's text as the property name and keeps three update flags. Each time the grid asks
 * for the property, all of these are handed to a new StiStyleProperty.
 */
namespace ObtaFen.PropertyGrid {
    public sealed class StiStylePropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject {

        #region IStiPropertyObject override
        /// <summary>
        /// A new StiStyleProperty is built on every call; nothing is cached between calls.
        /// </summary>
        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs) {
            return new StiStyleProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid);
        }
        #endregion

        #region Private fields
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        #endregion

        #region Methods
        /// <summary>
        /// This overload leaves updatePage, updateOnlyComponents and updatePropertyGrid at the bool
        /// default of false.
        /// </summary>
        public StiStylePropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId) {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        public StiStylePropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid) {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
        #endregion
    }
}
