/*
 * Describes a font-icon entry of the property grid. The single constructor takes the name from the
 * identifier's text, and GetProperty builds a StiFontIconsProperty with all four flag arguments
 * fixed to false. Unlike its neighbours, the class is not sealed.
 */
namespace ObtaFen.PropertyGrid
{
    public class StiFontIconsPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiFontIconsProperty(progGrid, objs, this.propertyName, false, false, false, false);
        }

        #endregion
        
        #region StiFontIconsPropertyObject.Constructors
        public StiFontIconsPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
        }
        #endregion
    }
}
