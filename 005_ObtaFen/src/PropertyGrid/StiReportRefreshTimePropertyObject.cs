using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Property-panel entry for the report refresh time. Only ObjectId is set, so propertyName
    /// stays as the base class leaves it.
    /// </summary>
    public sealed class StiReportRefreshTimePropertyObject : StiPropertyObject
    {

        /// <summary>
        /// Gets a property for specified objects.
        /// </summary>        
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiReportRefreshTimeProperty(progGrid, objs);
        }

        /// <summary>
        /// Creates a new object
        /// </summary>
        public StiReportRefreshTimePropertyObject(StiPropertyObjectId objectId)
        {
            this.ObjectId = objectId;            
        }
    }
}
