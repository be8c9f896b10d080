namespace Stimulsoft.Report.Components
{
	#region using
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Security.Cryptography;

	using Stimulsoft.Base;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Base.Design;
	using Stimulsoft.Base.Serializing;
	using Stimulsoft.Base.Drawing;
	using Stimulsoft.Report.Controls;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Units;	
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Export;
	using Stimulsoft.Report.CodeDom;
	using Stimulsoft.Report.Components.Design;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Events.Design;
	using Stimulsoft.Report.Chart;
	#endregion

	/// <summary>
	/// Describes an expression which creates the list of pies for cutting up a pie with complex legend.
	/// </summary>
	[TypeConverter(typeof(StiCuttedPieListExpressionConverter))]
	public class StiCuttedPieListExpression : StiExpression
	{
		#region Properties
		/// <summary>
		/// Gets or sets value which indicates that the format for value of expression will be applied after the calculation of expression.
		/// </summary>
		[Browsable(false)]
		public override bool ApplyFormat
		{
			// Always false and hidden from the property grid. The result is a list of pies, not a
			// display value, so no text format is applied after calculation.
			get
			{
				return false;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the default event. "GetCuttedPieList" event for Expression.
		/// </summary>
		/// <returns>The default event.</returns>
		public override StiEvent GetDefaultEvent()
		{
			// Each call creates a new event with an empty script, so expressions never share an
			// event instance.
			return new StiGetCuttedPieListEvent();
		}

		/// <summary>
		/// Always true for this expression type. It cannot be switched per instance.
		/// </summary>
		public override bool FullConvert
		{
			get { return true; }
		}
		#endregion

		#region this
		/// <summary>
		/// Creates a new StiCuttedPieListExpression.
		/// </summary>
		public StiCuttedPieListExpression() : this(string.Empty)
		{
		}

		/// <summary>
		/// Creates a new StiCuttedPieListExpression.
		/// </summary>
		/// <param name="value">Expression text.</param>
		public StiCuttedPieListExpression(string value) : base(value)
		{
		}
		#endregion
	}
}
