/*
 * Describes a cap entry in the property grid. Its one constructor fixes the id, the three update
 * flags and the property name. GetProperty then forwards all of them to each new StiCapProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiCapPropertyObject : StiPropertyObject
    {
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;

        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiCapProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid);
        }

        /// <summary>
        /// The property name is always the enum member name of objectId, so a cap entry cannot edit
        /// a property whose name differs from its id.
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
