/*
 * Describes an int-valued entry of the property grid, storing a name and four flags that
 * GetProperty passes to a new StiIntProperty. Constructors either take the name directly with all
 * flags false, or derive it from the identifier's text with the flags supplied.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiIntPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiIntProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, this.startEvent);
        }

        #endregion

        /// <summary>
        /// Not readonly, but only constructors write them; unset flags keep the default false.
        /// </summary>
        private bool updatePage;
        private bool updateOnlyComponents;
        private bool updatePropertyGrid;
        private bool startEvent;

        public StiIntPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }

        public StiIntPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        /// <summary>
        /// Delegates with startEvent false.
        /// </summary>
        public StiIntPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : this(objectId, updatePage, updateOnlyComponents, updatePropertyGrid, false)
        {
        }

        /// <summary>
        /// The only overload that sets startEvent; the name is derived from objectId here.
        /// </summary>
        public StiIntPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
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
