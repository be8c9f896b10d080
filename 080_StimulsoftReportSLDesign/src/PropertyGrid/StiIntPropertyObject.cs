/*
 * Supplies an integer entry for the property grid. Six constructors combine an explicit or
 * id-derived property name with optional update flags and a startEvent flag. GetProperty forwards
 * all of them to a new StiIntProperty built for the grid and the objects being edited. Settings a
 * constructor omits stay false.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiIntPropertyObject : StiPropertyObject
    {
        readonly bool updatePage;
        readonly bool updateOnlyComponents;
        readonly bool updatePropertyGrid;
        /// <summary>
        /// Set only by the two longest overloads; every other constructor leaves it false.
        /// </summary>
        readonly bool startEvent;

        /// <summary>
        /// Returns a new StiIntProperty on every call; nothing here keeps it.
        /// </summary>
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiIntProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, startEvent);
        }

        /// <summary>
        /// With this overload all four flags stay false.
        /// </summary>
        public StiIntPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// The name comes from the id's text form; all flags stay false.
        /// </summary>
        public StiIntPropertyObject(StiPropertyObjectId objectId)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
        }

        public StiIntPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// Sets the three update flags and takes the name from the id, leaving startEvent false.
        /// </summary>
        public StiIntPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// One of the two overloads that can set startEvent; this one takes an explicit name.
        /// </summary>
        public StiIntPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }

        public StiIntPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }
    }
}
