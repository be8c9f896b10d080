namespace Stimulsoft.Report.Events
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Carries one image request to subscribers of GetImageFromCloudServer; a handler answers by
	/// setting Value, which stays null until one does.
	/// </summary>
	public class GetImageFromCloudServerEventArgs : EventArgs
	{
		private string guid;
		private Stimulsoft.Report.Components.StiImage comp;
		/// <summary>
		/// Filled only by a handler; the constructors never set it.
		/// </summary>
		private System.Drawing.Image image;

        /// <summary>
        /// Gets or sets a value of the image identificator.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value of the Image component.
        /// </summary>
        public virtual Stimulsoft.Report.Components.StiImage Component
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

        /// <summary>
        /// Gets or sets a value of the image arguments.
        /// </summary>
        public virtual System.Drawing.Image Value
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }

        /// <summary>
        /// Creates a new object of the GetImageFromCloudServerEventArgs type.
        /// </summary>
        public GetImageFromCloudServerEventArgs()
            : this(null, null)
        {
        }

        /// <summary>
        /// Creates a new object of the GetImageFromCloudServerEventArgs type.
        /// </summary>
        public GetImageFromCloudServerEventArgs(string guid, Stimulsoft.Report.Components.StiImage component)
        {
            // Value is left null here, so a request nobody answers returns null.
            this.guid = guid;
            this.comp = component;
        }
    }
}
