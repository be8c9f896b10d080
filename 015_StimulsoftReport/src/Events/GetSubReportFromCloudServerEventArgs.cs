/*
 * Carries one subreport request from StiCloudReportsResource.GetSubReport to its handlers. The
 * identifier and StiSubReport component arrive through the constructor, and a handler answers by
 * assigning a StiReport to Value.
 */
using Stimulsoft.Report;
using System;

namespace Stimulsoft.Report.Events
{
	public class GetSubReportFromCloudServerEventArgs : EventArgs
	{
		private string guid;
		private Stimulsoft.Report.Components.StiSubReport comp;
		/// <summary>
		/// Stays null until a handler assigns Value; GetSubReport returns it as is.
		/// </summary>
		private StiReport subreport;

        public virtual string Guid
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        public virtual Stimulsoft.Report.Components.StiSubReport Component
        {
            get
            {
                return comp;
            }
            set
            {
                comp = value;
            }
        }

        public virtual StiReport Value
        {
            get
            {
                return subreport;
            }
            set
            {
                subreport = value;
            }
        }

        /// <summary>
        /// Chains to the two-argument constructor with nulls, so every field starts null.
        /// </summary>
        public GetSubReportFromCloudServerEventArgs()
            : this(null, null)
        {
        }

        public GetSubReportFromCloudServerEventArgs(string guid, Stimulsoft.Report.Components.StiSubReport component)
        {
            this.guid = guid;
            this.comp = component;
        }
    }
}
