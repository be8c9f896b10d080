/*
 * Overwrites a property in the first report with the value the same property has in the second
 * report. Both elements are StiProperty wrappers. Each wrapper supplies a property descriptor and
 * the parent object that holds the value, and element1's descriptor writes onto element1's parent.
 */
#region Using
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiChangeInReport1PropertyAction : StiAction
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

			StiProperty property1 = element1 as StiProperty;
			StiProperty property2 = element2 as StiProperty;

			
			var propertyDescriptor1 = property1.Property;
			var propertyDescriptor2 = property2.Property;

			var obj1 = property1.ParentPropertyValue;
		    // The value is read through element2's descriptor and written through element1's, so
		    // both wrappers must describe assignable property types or SetValue throws.
		    var value2 = propertyDescriptor2.GetValue(property2.ParentPropertyValue);
			propertyDescriptor1.SetValue(obj1, value2);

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
		/// With no argument, Description is formatted with the literal Report1; the other
		/// constructor lets the caller supply that text.
		/// </summary>
		public StiChangeInReport1PropertyAction()
		{
		    Value = "Report1";
		}
        public StiChangeInReport1PropertyAction(string propertyValue)
        {
            Value = propertyValue;
        }
        #endregion Constructors
	}
}
