/*
 * Describes a float-valued entry of the property grid. GetProperty turns the stored name and four
 * flags into a new StiFloatProperty for the objects passed in. The two flag-taking shorter
 * constructors funnel into the six-argument one, which is the only place canBeNegative can become
 * true.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiFloatPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        /// <summary>
        /// Each call yields a separate editor carrying the same name and flags.
        /// </summary>
        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiFloatProperty(progGrid, objs, this.propertyName,
                this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, this.canBeNegative);
        }

        #endregion

        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool canBeNegative;
        
        #region StiFloatPropertyObject.Constructors
        /// <summary>
        /// All flags stay false, so the editor gets false for every update option and for
        /// canBeNegative.
        /// </summary>
        public StiFloatPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// Name from objectId.ToString(); flags all false.
        /// </summary>
        public StiFloatPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        /// <summary>
        /// Delegates with canBeNegative false.
        /// </summary>
        public StiFloatPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : this(objectId, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, false)
        {
        }

        /// <summary>
        /// Computes the name from the identifier before delegating, again with canBeNegative false.
        /// </summary>
        public StiFloatPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : this(objectId, objectId.ToString(), updatePage, updateOnlyComponents, updatePropertyGrid, false)
        {
        }

        public StiFloatPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool canBeNegative)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.canBeNegative = canBeNegative;
        }
        #endregion
    }
}
