/*
 * Describes an enum-valued entry of the property grid and produces a StiEnumProperty editor from
 * it. Five constructors cover different subsets of settings, and any flag a constructor does not
 * take keeps its default of false. Those without a name argument use the identifier's text as the
 * property name. GetProperty forwards the identifier as well as the name, so the editor receives
 * both.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiEnumPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        /// <summary>
        /// Builds a new editor per call. allowAnimation can only be true when the six-argument
        /// constructor set it.
        /// </summary>
        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiEnumProperty(progGrid, objs, this.ObjectId, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, this.allowAnimation);
        }

        #endregion

        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool allowAnimation;

        /// <summary>
        /// All four flags stay false here.
        /// </summary>
        public StiEnumPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// Name comes from objectId.ToString(), and all four flags stay false.
        /// </summary>
        public StiEnumPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        /// <summary>
        /// allowAnimation stays false.
        /// </summary>
        public StiEnumPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        public StiEnumPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool allowAnimation)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.allowAnimation = allowAnimation;
        }

        /// <summary>
        /// Like the name-taking overload with three flags, but derives the name from the
        /// identifier; allowAnimation stays false.
        /// </summary>
        public StiEnumPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
