/*
 * Describes a brush entry in the property grid. The id, property name and three update flags are
 * fixed at construction, and GetProperty passes them unchanged to each new StiBrushProperty.
 * Overloads without a name argument use the id's enum member name, for example "Area" for
 * StiPropertyObjectId.Area.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBrushPropertyObject : StiPropertyObject
    {
        /// <summary>
        /// Set only in constructors. They stay false when one of the two flagless overloads is
        /// used.
        /// </summary>
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;

        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBrushProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid);
        }

        /// <summary>
        /// Lets the edited property's name differ from the id. All three flags stay false.
        /// </summary>
        public StiBrushPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }

        public StiBrushPropertyObject(StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        public StiBrushPropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// Same as the full overload, except that the property name is taken from
        /// objectId.ToString().
        /// </summary>
        public StiBrushPropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
