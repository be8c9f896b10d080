/*
 * Event descriptor used as StiCuttedPieListExpression's default event. It declares the handler
 * parameters as (object sender, StiGetValueEventArgs e) and names StiGetValueEventHandler as its
 * delegate type, so the two declarations must stay in agreement.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.CodeDom;

namespace Stimulsoft.Report.Events
{
	[TypeConverter(typeof(Stimulsoft.Report.Events.Design.StiGetCuttedPieListEventConverter))]
	public class StiGetCuttedPieListEvent : StiEvent
	{
		#region Methods.override
        /// <summary>
        /// Returns list of parameters.
        /// </summary>
        /// <returns>List of parameters.</returns>
        public override StiParameterInfo[] GetParameters()
        {
            // Parameter order and types here describe the handler signature and must match
            // StiGetValueEventHandler returned below.
            return new StiParameterInfo[] 
                        { 
                            new StiParameterInfo(typeof(object), "sender"), 
                            new StiParameterInfo(typeof(StiGetValueEventArgs), "e")};
        }

        public override Type GetEventType()
		{
			return typeof(StiGetValueEventHandler);
		}
		#endregion 

		#region Methods
		public override string ToString()
		{
			// A fixed display name that does not depend on the script.
			return "GetCuttedPieList";
		}			
		#endregion 

		#region Constructors
		/// <summary>
		/// Starts with an empty script.
		/// </summary>
		public StiGetCuttedPieListEvent():this("")
		{
		}

        public StiGetCuttedPieListEvent(string script):base(script)
		{		
		}

		public StiGetCuttedPieListEvent(Stimulsoft.Report.Components.StiComponent parent)
			:base(parent)
		{		
		}
		#endregion
	}
}
