/*
 * Describes an image-editor entry of the property grid. The constructor takes the name from the
 * identifier's text, and GetProperty builds a StiImageEditorProperty with its three flag arguments
 * fixed to false, true, false, so these settings cannot be chosen per instance.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiImageEditorPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiImageEditorProperty(progGrid, objs, this.propertyName, false, true, false);
        }

        #endregion
        
        #region StiImageEditorPropertyObject.Constructors
        public StiImageEditorPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }
        #endregion
    }
}
