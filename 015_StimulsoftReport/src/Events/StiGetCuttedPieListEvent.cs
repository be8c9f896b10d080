namespace Stimulsoft.Report.Events
{
	#region using
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml.Serialization;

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
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Components.Design;
	using Stimulsoft.Report.Events.Design;
	#endregion	
	
	/// <summary>
	/// Describes the GetCuttedPieList event.
	/// </summary>
	[TypeConverter(typeof(Stimulsoft.Report.Events.Design.StiGetCuttedPieListEventConverter))]	
	public class StiGetCuttedPieListEvent : StiEvent
	{
		#region Methods
		/// <summary>
		/// Gets parameters for method.
		/// </summary>
		/// <returns>Parameters list.</returns>
		public override StiParameterInfo[] GetParameters()
		{
			// The parameter list must match the delegate from GetEventType: an object sender and
			// StiGetValueEventArgs. If one changes, the other must change with it.
			StiParameterInfo[] parms = new StiParameterInfo[2]; 
			parms[0] = new StiParameterInfo(typeof(System.Object), "sender");
			parms[1] = new StiParameterInfo(typeof(StiGetValueEventArgs), "e");
			return parms;
		}

		/// <summary>
		/// Gets the delegate of this event.
		/// </summary>
		/// <returns>The delegate of this event.</returns>
		public override Type GetEventType()
		{
			// Uses the general get-value delegate rather than a dedicated one, so handlers receive
			// StiGetValueEventArgs.
			return typeof(StiGetValueEventHandler); 
		}

		/// <summary>
		/// Returns event name.
		/// </summary>
		/// <returns>Event name.</returns>
		public override string ToString()
		{
			// This is the event's name. StiCuttedPieListExpression returns this event as its
			// default, so keep the name stable.
			return "GetCuttedPieList";
		}
		#endregion

		#region this
		/// <summary>
		/// Creates a new StiGetCuttedPieListEvent.
		/// </summary>
		public StiGetCuttedPieListEvent() : this("")
		{			
		}

		/// <summary>
		/// Creates a new StiGetCuttedPieListEvent with specified script.
		/// </summary>
		/// <param name="script">Default script.</param>
		public StiGetCuttedPieListEvent(string script) : base(script)
		{			
		}

		/// <summary>
		/// Creates a new StiGetCuttedPieListEvent with specified parent.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		public StiGetCuttedPieListEvent(Components.StiComponent parent) : base(parent)
		{			

		}
		#endregion
	}
}
