/*
 * Carries one rich text request from StiCloudReportsResource.GetRichText to its handlers. The
 * identifier and StiRichText component arrive through the constructor, and a handler answers by
 * assigning a string to Value.
 */
namespace Stimulsoft.Report.Events
{
	using System;

	public class GetRichTextFromCloudServerEventArgs : EventArgs
	{
		private string guid;
		private Stimulsoft.Report.Components.StiRichText comp;
		/// <summary>
		/// Stays null until a handler assigns Value; GetRichText returns whatever is here after all
		/// handlers have run.
		/// </summary>
		private string richText;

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

        public virtual Stimulsoft.Report.Components.StiRichText Component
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

        public virtual string Value
        {
            get
            {
                return richText;
            }
            set
            {
                richText = value;
            }
        }

        /// <summary>
        /// Chains to the two-argument constructor with nulls, so every field starts null.
        /// </summary>
        public GetRichTextFromCloudServerEventArgs()
            : this(null, null)
        {
        }

        public GetRichTextFromCloudServerEventArgs(string guid, Stimulsoft.Report.Components.StiRichText component)
        {
            this.guid = guid;
            this.comp = component;
        }
    }
}
