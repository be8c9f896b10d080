/*
 * Describes the font-expression entry of the property grid. The parameterless constructor fixes
 * the identifier to Font_Expression, and GetProperty builds a StiExpressionFontProperty for the
 * given objects under the hard-coded name Font, without using a stored property name.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiExpressionFontPropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiExpressionFontProperty(progGrid, objs, "Font");
        }

        #endregion
        
        #region StiExpressionFontPropertyObject.Constructors
        public StiExpressionFontPropertyObject()
        {
            this.ObjectId = Stimulsoft.Report.PropertyGrid.StiPropertyObjectId.Font_Expression;
        }
        #endregion
    }
}
