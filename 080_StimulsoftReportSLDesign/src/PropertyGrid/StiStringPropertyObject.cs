/*
 * Describes one string-valued entry of the designer's property grid and turns it into a
 * StiStringProperty for the selected objects when the grid asks. The constructors record the id, a
 * property name and up to seven flags. GetProperty passes all of these, together with the grid and
 * the object array, to the property it creates. The flags are readonly, and each overload leaves
 * the flags it does not take at false, so the created property sees false for them.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiStringPropertyObject : Stimulsoft.Report.SL.PropertyGrid.StiPropertyObject
    {
        #region StiPropertyObject override
        public override Stimulsoft.Report.SL.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            // A new property is built on every call and nothing is cached. The flags go in the
            // same order the nine-argument constructor takes them.
            return new StiStringProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, this.isTextEditor, this.canBeEmpty, this.startEvent, this.isReadOnly);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set only in constructors; an overload that does not take a flag leaves it at false, e.g.
        /// the two-argument constructor leaves all seven false.
        /// </summary>
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool isTextEditor;
        private readonly bool canBeEmpty;
        private readonly bool startEvent;
        private readonly bool isReadOnly;
        #endregion

        #region Constructors
        /// <summary>
        /// Uses the given name, which need not match the id's text, and leaves every flag false.
        /// </summary>
        public StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, string propertyName)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// Takes the name from objectId.ToString(), so name and id cannot differ; every flag stays
        /// false.
        /// </summary>
        public StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        /// <summary>
        /// Sets only the last three flags; updatePage, updateOnlyComponents, updatePropertyGrid and
        /// isTextEditor stay false.
        /// </summary>
        public StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool canBeEmpty, bool startEvent, bool isReadOnly)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.canBeEmpty = canBeEmpty;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }

        public StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, bool canBeEmpty, bool startEvent, bool isReadOnly)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.canBeEmpty = canBeEmpty;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }

        /// <summary>
        /// The only overload that takes an explicit name and sets all seven flags; the overload
        /// below does the same with the name taken from objectId.ToString().
        /// </summary>
        public StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid,
            bool isTextEditor, bool canBeEmpty, bool startEvent, bool isReadOnly)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.isTextEditor = isTextEditor;
            this.canBeEmpty = canBeEmpty;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }

        public StiStringPropertyObject(Stimulsoft.Report.SL.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid,
            bool isTextEditor, bool canBeEmpty, bool startEvent, bool isReadOnly)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.isTextEditor = isTextEditor;
            this.canBeEmpty = canBeEmpty;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }
        #endregion
    }
}
