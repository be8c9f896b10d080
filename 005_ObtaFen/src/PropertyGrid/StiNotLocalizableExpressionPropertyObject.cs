/*
 * Describes an expression entry of the property grid whose name comes from the identifier's text.
 * GetProperty builds a StiExpressionProperty with all three update flags fixed to false, and no
 * constructor lets a caller choose them.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiNotLocalizableExpressionPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiExpressionProperty(progGrid, objs, this.propertyName, false, false, false);
        }		
        
        #endregion
        
        #region StiNotLocalizableExpressionPropertyObject.Constructors
        public StiNotLocalizableExpressionPropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();        
        }		 
        #endregion
    }
}
