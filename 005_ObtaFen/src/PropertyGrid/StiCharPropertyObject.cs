/*
 * Supplies a char entry for the property grid. GetProperty hands the name and five flags,
 * including startEvent and isReadOnly, to a new ObtaFen StiCharProperty.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiCharPropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new  ObtaFen.PropertyGrid.StiCharProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, startEvent, isReadOnly);
        }
        #endregion

        private readonly bool updatePage = false;
        private readonly bool updateOnlyComponents = false;
        private readonly bool updatePropertyGrid = false;
        private readonly bool startEvent = false;
        private readonly bool isReadOnly = false;

        /// <summary>
        /// In this short form, updatePage, updateOnlyComponents and updatePropertyGrid are false,
        /// startEvent is true and isReadOnly is false, following the argument order of the full
        /// constructor. The boolean entry's short constructor, by contrast, leaves startEvent
        /// false.
        /// </summary>
        public StiCharPropertyObject(StiPropertyObjectId objectId, string propertyName)
            : this(objectId, propertyName, false, false, false, true, false)
        {
        }

        public StiCharPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent, bool isReadOnly)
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
