/*
 * Describes a Guid-valued entry of the property grid, storing a name and five flags that
 * GetProperty passes unchanged to a new StiGuidProperty. The short constructor delegates to the
 * full one with preset flags, so both paths assign fields in one place.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiGuidPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiGuidProperty(
                progGrid, 
                objs, 
                this.propertyName,
                this.updatePage,
                this.updateOnlyComponents,
                this.updatePropertyGrid, 
                this.startEvent, 
                this.isReadOnly);
        }

        #endregion

        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool startEvent;
        private readonly bool isReadOnly;

        #region StiGuidPropertyObject.Constructors
        /// <summary>
        /// Preset traced through the call: updatePage, updateOnlyComponents and updatePropertyGrid
        /// are false, startEvent is true and isReadOnly is false. The editor is therefore editable
        /// and has startEvent set.
        /// </summary>
        public StiGuidPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
            : this(objectId, propertyName, false, false, false, true, false)
        {
        }

        /// <summary>
        /// The only constructor that assigns fields. The name is taken as given, not derived from
        /// objectId.
        /// </summary>
        public StiGuidPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent, bool isReadOnly)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }
        #endregion
    }
}
