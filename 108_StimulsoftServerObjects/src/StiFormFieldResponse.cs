using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
	/// <summary>
	/// Contains information about fields of the form response. 
	/// </summary>
	public class StiFormFieldResponse : StiKeyObject
	{
		/// <summary>
		/// Gets or sets a key of the response to which the field belongs.
		/// </summary>
		public string ResponseFormKey { get; set; }

		/// <summary>
		/// Gets or sets field name.
		/// </summary>
		public string FieldName { get; set; }

		/// <summary>
		/// Gets or sets field value.
		/// </summary>
		public string FieldValue { get; set; }
	}
}
