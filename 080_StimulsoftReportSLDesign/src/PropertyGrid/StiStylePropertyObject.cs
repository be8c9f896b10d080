/*
 * Describes a style-valued grid entry and creates a StiStyleProperty for the selected objects
 * whenever GetProperty is called. Each constructor records the id, a property name and three
 * update flags. GetProperty forwards these unchanged, along with the grid and the objects.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiStylePropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            // A separate property object is returned on every call.
            return new StiStyleProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Readonly, so fixed at construction; unlike in the string and text variants, both
        /// constructors here set all three.
        /// </summary>
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        #endregion

        #region Constructors
        public StiStylePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents,
            bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// Takes the name from objectId.ToString(), so id and name cannot differ in this overload.
        /// </summary>
        public StiStylePropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
        #endregion
    }
}
