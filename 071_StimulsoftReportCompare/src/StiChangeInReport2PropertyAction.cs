/*
 * Mirror of the report1 change action: overwrites a property in the second report with the value
 * the same property has in the first. Each StiProperty element supplies a descriptor and the
 * parent object that holds the value.
 */
#region Using
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiChangeInReport2PropertyAction : StiAction
	{
		#region Methods.StiAction
        public override string Name
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "Change");
			}
		}

		public override string Description
		{
			get
			{
				return string.Format(StiLocalizationExt.Get("ReportComparer", "StiChangeInReportPropertyActionDescription"), Value);
			}
		}

		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			// Direct casts throw InvalidCastException if either element is not a StiProperty.
			StiProperty property1 = (StiProperty)element1;
			StiProperty property2 = (StiProperty)element2;

			var propertyDescriptor1 = property1.Property;
			var propertyDescriptor2 = property2.Property;

		    var obj2 = property2.ParentPropertyValue;
		    // Reads through element1's descriptor and writes through element2's, the reverse of
		    // the report1 action.
		    var value1 = propertyDescriptor1.GetValue(property1.ParentPropertyValue);
			propertyDescriptor2.SetValue(obj2, value1);
		}
		#endregion Methods.StiAction

        private string val;

	    private string Value
	    {
            get { return val; }
	        set { val = value; }
	    }

        #region Constructors
	    /// <summary>
	    /// With no argument, Description is formatted with the literal Report2; the other
	    /// constructor lets the caller supply that text.
	    /// </summary>
	    public StiChangeInReport2PropertyAction()
		{
		    Value = "Report2";
		}
        public StiChangeInReport2PropertyAction(string propertyValue)
        {
            Value = propertyValue;
        }
        #endregion Constructors
	}
}
