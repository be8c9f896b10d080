/*
 * Describes an enum entry of the property grid that always produces a StiEnumProperty with a final
 * animation argument of false. The name comes from the identifier's text in both constructors. The
 * three update flags are either supplied or left false.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiNotLocalizableEnumPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        /// <summary>
        /// Passes the identifier as well as the name, matching the other enum entry apart from the
        /// fixed false.
        /// </summary>
        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiEnumProperty(progGrid, objs, this.ObjectId, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, false);
        }		

        #endregion

        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;

        /// <summary>
        /// All update flags stay false.
        /// </summary>
        public StiNotLocalizableEnumPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        public StiNotLocalizableEnumPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
