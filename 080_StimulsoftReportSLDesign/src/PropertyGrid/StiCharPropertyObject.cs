/*
 * Describes a char entry in the property grid. The id, the name and five flags are fixed at
 * construction, and GetProperty forwards them in that order to each new StiCharProperty. Unlike
 * the other overload sets, every overload needs an explicit property name.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiCharPropertyObject : StiPropertyObject
    {
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool startEvent;
        private readonly bool isReadOnly;

        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiCharProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid,
                startEvent, isReadOnly);
        }

        /// <summary>
        /// Chains to the full constructor with defaults. updatePage, updateOnlyComponents and
        /// updatePropertyGrid are false, startEvent is true and isReadOnly is false.
        /// </summary>
        public StiCharPropertyObject(StiPropertyObjectId objectId, string propertyName)
            :this(objectId, propertyName, false, false, false, true, false)
        {
        }

        public StiCharPropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent, bool isReadOnly)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }
    }
}
