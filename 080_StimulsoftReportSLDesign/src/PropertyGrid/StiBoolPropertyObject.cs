/*
 * Describes one boolean entry in the property grid and builds its StiBoolProperty editor on
 * demand. A constructor fixes the id, the property name and four flags. GetProperty then passes
 * them unchanged to every editor it creates. Overloads without a name use the enum member's name,
 * so StiPropertyObjectId.Area becomes "Area".
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBoolPropertyObject : StiPropertyObject
    {
        /// <summary>
        /// Readonly and set only in constructors. The two overloads that take no flags leave all
        /// four at false.
        /// </summary>
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool startEvent;

        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiBoolProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, startEvent);
        }

        /// <summary>
        /// Name and id can differ here. All four flags stay false.
        /// </summary>
        public StiBoolPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// Uses the id's enum name as the property name. All flags stay false.
        /// </summary>
        public StiBoolPropertyObject(StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        public StiBoolPropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }

        /// <summary>
        /// Same as the overload above, but the property name comes from objectId.ToString().
        /// </summary>
        public StiBoolPropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }
    }
}
