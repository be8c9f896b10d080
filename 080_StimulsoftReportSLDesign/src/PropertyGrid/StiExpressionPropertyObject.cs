/*
 * Supplies an expression entry for the property grid. The constructors store an id, a given or
 * id-derived property name and three update flags, and GetProperty forwards them to a new
 * StiExpressionProperty for the grid and the selected objects. Flags that a constructor does not
 * set stay false.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiExpressionPropertyObject : StiPropertyObject
    {
        /// <summary>
        /// Written only by the two longer constructors; otherwise each flag keeps its default of
        /// false.
        /// </summary>
        bool updatePage;
        bool updateOnlyComponents;
        bool updatePropertyGrid;

        /// <summary>
        /// Returns a new StiExpressionProperty on every call; nothing is cached between calls.
        /// </summary>
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiExpressionProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid);
        }

        public StiExpressionPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }

        public StiExpressionPropertyObject(StiPropertyObjectId objectId)
        {
            ObjectId = objectId;
            // The property name is the id's text form, so the id alone identifies the edited
            // property.
            propertyName = objectId.ToString();
        }

        public StiExpressionPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        public StiExpressionPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
