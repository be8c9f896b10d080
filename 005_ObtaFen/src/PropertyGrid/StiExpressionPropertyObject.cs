/*
 * Describes an expression entry of the property grid and turns it into a StiExpressionProperty
 * editor. Constructors set the identifier, a property name (given, or taken from the identifier's
 * text) and optionally three update flags, which GetProperty forwards unchanged.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiExpressionPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        /// <summary>
        /// Unlike the enum entries, the identifier itself is not passed on; only the name and the
        /// three flags reach the editor.
        /// </summary>
        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiExpressionProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid);
        }

        #endregion
        
        #region StiExpressionPropertyObject.Constructors

        /// <summary>
        /// Not readonly, though only constructors assign them; the two shorter constructors leave
        /// all three false.
        /// </summary>
        private bool updatePage;
        private bool updateOnlyComponents;
        private bool updatePropertyGrid;

        public StiExpressionPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }

        public StiExpressionPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        /// <summary>
        /// Name is derived from objectId.ToString(); no overload takes both an explicit name and
        /// flags.
        /// </summary>
        public StiExpressionPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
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
