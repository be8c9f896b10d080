/*
 * Describes an int entry of the property grid with an explicit name and four flags, all set by its
 * single constructor. GetProperty forwards them unchanged to a new StiIntProperty. It produces the
 * same editor type as the other int entry but requires every setting to be given.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiNotLocalizableIntPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiIntProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, this.startEvent);
        }

        #endregion

        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool startEvent;
        
        #region StiNotLocalizableIntPropertyObject.Constructors
        /// <summary>
        /// Unlike the other int entry, the name is taken as given rather than derived from
        /// objectId.
        /// </summary>
        public StiNotLocalizableIntPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }
        #endregion
    }
}
