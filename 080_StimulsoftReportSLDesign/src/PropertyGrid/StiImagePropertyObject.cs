/*
 * Supplies an image entry for the property grid. Its single constructor takes the id, three update
 * flags and a StiSLImageEditorWindow.StartTab, and GetProperty forwards them with the name to a
 * new StiImageProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiImagePropertyObject : StiPropertyObject
    {
        readonly bool updatePage;
        readonly bool updateOnlyComponents;
        readonly bool updatePropertyGrid;
        /// <summary>
        /// Passed unchanged to StiImageProperty as its last argument.
        /// </summary>
        readonly StiSLImageEditorWindow.StartTab startTab;
        
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiImageProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, startTab);
        }

        public StiImagePropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, StiSLImageEditorWindow.StartTab startTab)
        {
            this.ObjectId = objectId;
            // The id's text form is the only source of the property name in this class.
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startTab = startTab;
        }
    }
}
