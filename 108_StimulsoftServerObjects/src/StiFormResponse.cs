using System;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
	/// <summary>
	/// Contains information about form responses. 
	/// </summary>
	public class StiFormResponse : StiKeyObject
	{
		/// <summary>
		/// Gets or sets the date and time the response was created.
		/// </summary>
		public DateTime Created { get; set; }

		/// <summary>
		/// Gets or sets key of the form to which the response belongs.
		/// </summary>
		public string FormKey { get; set; }

		/// <summary>
		/// Gets or sets unique key of the response. 
		/// </summary>
		public string ResponseFormKey { get; set; }
	}
}
