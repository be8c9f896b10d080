/*
 * Holds the settings for a string property row and turns them into a StiStringProperty when the
 * grid asks for one. GetProperty passes the stored name and all nine settings, in a fixed order,
 * to the StiStringProperty constructor. The constructors differ only in which settings they
 * accept: any flag a constructor does not take stays false, and nameMode keeps its enum default.
 * When no name is given, the property name is the text of the object id.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiStringPropertyObject : StiPropertyObject
	{
        #region IStiPropertyObject.Methods
        /// <summary>
        /// The argument order must match the StiStringProperty constructor. Eight of the values are
        /// bools passed by position, so swapping two would swap their behaviors without a compile
        /// error.
        /// </summary>
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiStringProperty(
                progGrid,
                objs,
                this.propertyName,
                this.updatePage,
                this.updateOnlyComponents,
                this.updatePropertyGrid,
                this.isTextEditor,
                this.canBeEmpty,
                this.startEvent,
                this.isReadOnly,
                this.updatePagesName,
                this.nameMode);
        }
        #endregion

        #region Fields
        /// <summary>
        /// These flags are only forwarded to StiStringProperty; this class never reads them itself.
        /// </summary>
        private bool updatePage;
        private bool updateOnlyComponents;
        private bool updatePropertyGrid;
        private bool isTextEditor;
		private bool canBeEmpty;
        private bool startEvent;
        private bool isReadOnly;
        private bool updatePagesName;
        /// <summary>
        /// Name display mode. Constructors without a nameMode parameter leave it at the enum's
        /// default value.
        /// </summary>
        private StiPropertyNameViewMode nameMode;
        #endregion

        #region Constructors
		/// <summary>
		/// The property name becomes objectId.ToString(), and every flag stays false.
		/// </summary>
		public StiStringPropertyObject(StiPropertyObjectId objectId)
		{
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }

        /// <summary>
        /// An explicit name lets the edited property differ from the id's text.
        /// </summary>
        public StiStringPropertyObject(StiPropertyObjectId objectId, string propertyName)
	    {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// Chains to the named constructor, then sets the three editing flags; the update flags
        /// stay false.
        /// </summary>
        public StiStringPropertyObject(StiPropertyObjectId objectId, string propertyName, bool canBeEmpty, bool startEvent, bool isReadOnly)
            : this(objectId, propertyName)
        {
            this.canBeEmpty = canBeEmpty;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Chains to the id-only constructor, which already sets propertyName from the id, so the
        /// next assignment stores the same string.
        /// </summary>
        public StiStringPropertyObject(StiPropertyObjectId objectId, bool canBeEmpty, bool startEvent, bool isReadOnly)
            : this(objectId)
        {
            this.propertyName = objectId.ToString();
            this.canBeEmpty = canBeEmpty;
            this.startEvent = startEvent;
            this.isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Sets seven flags without chaining; updatePagesName stays false and nameMode stays at its
        /// default.
        /// </summary>
        public StiStringPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents,
            bool updatePropertyGrid, bool isTextEditor, bool canBeEmpty, bool startEvent, bool isReadOnly)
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

        /// <summary>
        /// This is the only constructor that takes both an explicit name and nameMode;
        /// updatePagesName stays false.
        /// </summary>
        public StiStringPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents,
            bool updatePropertyGrid, bool isTextEditor, bool canBeEmpty, bool startEvent, bool isReadOnly, StiPropertyNameViewMode nameMode)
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
            this.nameMode = nameMode;
        }

        /// <summary>
        /// Same settings as the previous constructor, except that the name is taken from the id's
        /// text.
        /// </summary>
        public StiStringPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents,
            bool updatePropertyGrid, bool isTextEditor, bool canBeEmpty, bool startEvent, bool isReadOnly, StiPropertyNameViewMode nameMode)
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
            this.nameMode = nameMode;
        }

        /// <summary>
        /// Differs from the eight-flag overload by a trailing updatePagesName bool. Because the
        /// argument counts differ, the calls cannot be confused; nameMode stays at its default.
        /// </summary>
        public StiStringPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents,
            bool updatePropertyGrid, bool isTextEditor, bool canBeEmpty, bool startEvent, bool isReadOnly, bool updatePagesName)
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
            this.updatePagesName = updatePagesName;
        }
        #endregion
	}
}
