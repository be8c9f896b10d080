/*
 * Expression type whose string form converts through StiCuttedPieListExpressionConverter and whose
 * default event is StiGetCuttedPieListEvent.
 */
using System.ComponentModel;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
	[TypeConverter(typeof(Stimulsoft.Report.Components.Design.StiCuttedPieListExpressionConverter))]
	public class StiCuttedPieListExpression : StiExpression
	{		
		#region Properties
        /// <summary>
        /// Always false and hidden from the property browser, so no display format is applied to
        /// this expression.
        /// </summary>
        [Browsable(false)]
	    public override bool ApplyFormat
	    {
            get
            {
                return false;
            }
	    }
		#endregion
		        
		#region Methods
	    public override Stimulsoft.Report.Events.StiEvent GetDefaultEvent()
        {
            return new StiGetCuttedPieListEvent();
        }

	    public override bool FullConvert
	    {
	        get
	        {
	            return true;
	        }
	    }
	    #endregion 
		        
		#region Constructors
		/// <summary>
		/// Chains to the string constructor with an empty text.
		/// </summary>
		public StiCuttedPieListExpression():this(string.Empty)
		{
		}

		public StiCuttedPieListExpression(string value):base(value)
		{
		}
		#endregion 
	}
}
