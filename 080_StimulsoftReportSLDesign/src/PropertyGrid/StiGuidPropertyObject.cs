/*
 * Supplies a Guid entry for the property grid. It stores a property name and five settings,
 * including startEvent and isReadOnly, and GetProperty forwards all of them to a new
 * StiGuidProperty. The two-argument constructor chains to the full one, so every field is set in
 * one place.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiGuidPropertyObject : StiPropertyObject
    {
        readonly bool updatePage;
        readonly bool updateOnlyComponents;
        readonly bool updatePropertyGrid;
        readonly bool startEvent;
        readonly bool isReadOnly;

        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiGuidProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, startEvent, isReadOnly);
        }

        /// <summary>
        /// Chains with defaults: no update flags, startEvent true, isReadOnly false.
        /// </summary>
        public StiGuidPropertyObject(StiPropertyObjectId objectId, string propertyName)
            : this(objectId, propertyName, false, false, false, true, false)
        {
        }

        /// <summary>
        /// The full overload, and the only place where the fields are assigned.
        /// </summary>
        public StiGuidPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent, bool isReadOnly)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }
    }
}
