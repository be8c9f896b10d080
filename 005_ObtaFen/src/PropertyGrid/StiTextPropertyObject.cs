/*
 * Stores a property name and three update flags plus showTextEditor, and passes them unchanged to
 * a new StiTextProperty each time the grid requests an editor. All fields are readonly, so the
 * settings are fixed at construction.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiTextPropertyObject : StiPropertyObject
	{
        #region IStiPropertyObject.Methods
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            // Each call builds a fresh StiTextProperty; nothing is cached between requests.
            return new StiTextProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, this.showTextEditor);
        }
        #endregion

        #region Fields
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool showTextEditor;
        #endregion

        #region Constructors
        /// <summary>
        /// Shortcut overload in which the name comes from the id's text and showTextEditor is
        /// always true.
        /// </summary>
        public StiTextPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid) : this(objectId, objectId.ToString(), updatePage, updateOnlyComponents, updatePropertyGrid, true)
        {
        }

        public StiTextPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool showTextEditor)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.showTextEditor = showTextEditor;
        }
        #endregion
	}
}
