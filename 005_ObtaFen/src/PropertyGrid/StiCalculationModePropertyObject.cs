/*
 * Builds the property-grid entry for the calculation mode. The parameterless constructor fixes the
 * id to CalculationMode and the name to that id's string, and GetProperty passes the name to a new
 * ObtaFen StiCalculationModeProperty.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;


namespace ObtaFen.PropertyGrid
{
    public sealed class StiCalculationModePropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new ObtaFen.PropertyGrid.StiCalculationModeProperty(progGrid, objs, propertyName);
        }
        #endregion

        public StiCalculationModePropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.CalculationMode;
            this.propertyName = StiPropertyObjectId.CalculationMode.ToString();
        }
    }
}
