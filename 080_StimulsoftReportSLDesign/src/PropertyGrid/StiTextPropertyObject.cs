/*
 * Describes a text-valued grid entry and builds a StiTextProperty over the selected objects on
 * each GetProperty call. The constructors store the id, a name and three update flags, and one of
 * them also sets showTextEditor. GetProperty passes all five values through, together with the
 * grid and the objects.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiTextPropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            // Every call creates a new property with the same stored settings.
            return new StiTextProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, this.showTextEditor);
        }
        #endregion

        #region Properties
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        /// <summary>
        /// Set only by the six-argument constructor; the other two leave it false, so their
        /// properties receive false.
        /// </summary>
        private readonly bool showTextEditor;
        #endregion

        #region Constructors
        public StiTextPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents,
            bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// The name comes from objectId.ToString(); showTextEditor stays false.
        /// </summary>
        public StiTextPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// Same as the first overload, plus showTextEditor.
        /// </summary>
        public StiTextPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents,
            bool updatePropertyGrid, bool showTextEditor)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.showTextEditor = showTextEditor;
        }
        #endregion
    }
}
