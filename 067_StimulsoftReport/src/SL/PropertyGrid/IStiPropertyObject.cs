/*
 * Declares a contract for objects that carry an identifier and return a property-grid property.
 */
namespace Stimulsoft.Report.SL.PropertyGrid
{
    public interface IStiPropertyObject
    {
        #region Properties
        StiPropertyObjectId ObjectId { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a property for the given grid and object array.
        /// </summary>
        IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] obj);
        #endregion
    }
}
